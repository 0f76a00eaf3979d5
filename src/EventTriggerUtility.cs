/*
 * Adds a callback to an EventTrigger for one event type, reusing that type's entry when present so
 * each event ID keeps one entry holding all its listeners.
 */
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class EventTriggerUtility
{
    public static void Add(EventTrigger trigger, EventTriggerType id, UnityAction<BaseEventData> callback)
    {
        if (trigger == null)
        {
            return;
        }

        if (trigger.triggers == null)
        {
            trigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>();
        }

        // Only the first entry with a matching eventID is used; a null trigger list was replaced
        // above, so Find always has a list to search.
        var entry = trigger.triggers.Find(existing => existing.eventID == id);
        if (entry == null)
        {
            entry = new EventTrigger.Entry { eventID = id };
            trigger.triggers.Add(entry);
        }

        entry.callback.AddListener(callback);
    }
}
