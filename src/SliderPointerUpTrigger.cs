/*
 * Passes each pointer release on this object to the public pointerUpAction callback; if no
 * callback is assigned, the release is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class SliderPointerUpTrigger : MonoBehaviour, IPointerUpHandler, IEventSystemHandler
{
	public Action<PointerEventData> pointerUpAction;

	public void OnPointerUp(PointerEventData eventData)
	{
		pointerUpAction?.Invoke(eventData);
	}

	public SliderPointerUpTrigger()
	{
	}
}
