/*
 * Checks single components, most on a built scene and some on bare GameObjects, by stepping frames
 * and reading or setting their private fields by name.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : SceneTest
{
    [Fact]
    public void DebugTextShowsOneEntryPerOwnerAndDropsDestroyedOwners()
    {
        Startup.BuildScene();
        Frames(1);
        var owner = new GameObject("Owner").AddComponent<SliderPointerUpTrigger>();

        DebugText.Add("first ");
        DebugText.Add("second ");
        // Entries without an owner replace one another, and a second entry for the same owner
        // replaces the first, so the text is "second " followed by "Owner again".
        DebugText.Add(() => "owner", owner);
        DebugText.Add(() => owner.GetComponent<SliderPointerUpTrigger>().name + " again", owner);
        Frames(1);
        var text = Field<TextMeshProUGUI>(DebugText.Instance, "debugTextMesh");
        Assert.Equal("second Owner again", text.text);

        // Gone at the end of the frame; its function, which reads the owner, is not called again.
        Object.Destroy(owner.gameObject);
        Frames(3);
        Assert.Equal("second ", text.text);
        AssertNoException();
    }

    [Fact]
    public void FPSCounterCountsTheFramesOfEachSecondAndKeepsTheAverageAndMinimum()
    {
        Startup.BuildScene();
        var counter = Find<FPSCounter>("/Main Camera/FPSCounter");

        // Sixty steps of 1/60 add up to a hair under one second in floats, so a second counts 61.
        Frames(60);
        Assert.Equal((0, 0f, 0), (counter.Fps, counter.AverageFPS, counter.MinFPS));
        Frames(1);
        Assert.Equal((61, 61f, 61), (counter.Fps, counter.AverageFPS, counter.MinFPS));

        // A second that starts half way through counts 30 frames.
        SetField(counter, "timer", 0.51f);
        Frames(30);
        Assert.Equal((30, 45.5f, 30), (counter.Fps, counter.AverageFPS, counter.MinFPS));
        Frames(61);
        // 61 more frames end the next second, giving an average of (61 + 30 + 61) / 3 = 152 / 3
        // while the minimum stays 30.
        Assert.Equal((61, 152 / 3f, 30), (counter.Fps, counter.AverageFPS, counter.MinFPS));
    }

    [Fact]
    public void LossyScreenScalerFollowsTheResolutionOnTheChosenAxes()
    {
        var scaler = new GameObject("Scaler").AddComponent<LossyScreenScaler>();
        SetField(scaler, "followX", true);
        SetField(scaler, "followZ", true);
        scaler.transform.localScale = new Vector3(1, 5, 1);

        Frames(1);

        // X and Z are set from the resolution. Y is not followed and keeps its 5.
        Assert.Equal(new Vector3(0.192f, 5, 0.3f), scaler.transform.localScale);
    }

    [Fact]
    public void ZabutonFollowsTheInputWidthAndAnchorsTheContentAtItsBottomPastItsHeight()
    {
        var content = new GameObject("Content").AddComponent<RectTransform>();
        var zabuton = content.gameObject.AddComponent<TextMeshProUGUIZabuton>();
        var input = new GameObject("Input").AddComponent<TMP_InputField>();
        input.verticalScrollbar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
        var back = new GameObject("Zabuton").AddComponent<RectTransform>();
        SetField(zabuton, "inputField", input);
        SetField(zabuton, "zabutonTransform", back);
        // With minX at 100, the short text "abc" still gets width 100, while ten characters give
        // 180.
        SetField(zabuton, "minX", 100f);

        input.text = "abc";
        Frames(1);
        Assert.Equal(100, back.sizeDelta.x);
        Assert.Equal(new Vector2(0, 1), content.pivot);

        input.text = "0123456789";
        content.sizeDelta = new Vector2(0, 206);
        input.verticalScrollbar.value = 1;
        // A content height of 206 moves the pivot to the bottom, (0, 0), and resets the scrollbar
        // to 0. A height of 205.5999 below brings the pivot back to the top, (0, 1), so the switch
        // lies between those two heights.
        Frames(1);
        Assert.Equal(180, back.sizeDelta.x);
        Assert.Equal(new Vector2(0, 0), content.pivot);
        Assert.Equal(0, input.verticalScrollbar.value);

        // The scrollbar is reset only on the switch.
        input.verticalScrollbar.value = 0.5f;
        Frames(1);
        Assert.Equal(0.5f, input.verticalScrollbar.value);

        content.sizeDelta = new Vector2(0, 205.5999f);
        Frames(1);
        Assert.Equal(new Vector2(0, 1), content.pivot);
    }

    [Fact]
    public void EventTriggerUtilityKeepsOneEntryPerEventTypeAndIgnoresANullTrigger()
    {
        Startup.BuildScene();
        Frames(1);
        var trigger = Find<EventTrigger>("/Tutorial");
        var calls = new List<string>();

        EventTriggerUtility.Add(trigger, EventTriggerType.PointerClick, _ => calls.Add("click"));
        EventTriggerUtility.Add(trigger, EventTriggerType.PointerDown, _ => calls.Add("down"));
        // A null trigger adds nothing and throws nothing.
        EventTriggerUtility.Add(null, EventTriggerType.PointerUp, _ => calls.Add("up"));
        trigger.OnPointerClick(new PointerEventData(null));

        // The tutorial already has a click entry, so the new click listener joins that entry and
        // only the down entry is new, leaving click and then down.
        Assert.Equal(new[] { EventTriggerType.PointerClick, EventTriggerType.PointerDown }, trigger.triggers.Select(e => e.eventID));
        Assert.Equal(new[] { "click" }, calls);
        // The tutorial's own click listener on the same entry ran too.
        Assert.Equal("2 / 3", Field<TextMeshProUGUI>(Find<TutorialManager>("/Tutorial"), "indexTextMesh").text);
    }

    [Fact]
    public void ReleasingTheSizeSliderStoresItsValueAndAReleaseWithoutAnActionIsIgnored()
    {
        Startup.BuildScene();
        Frames(1);
        var main = Find<MainManager>("/Main Camera");
        Field<Slider>(main, "windowSizeSlider").value = 700;
        // sizeValue is zeroed first, so the assert proves the release wrote the slider's 700.
        main.menuManager.saveData.sizeValue = 0;

        Field<SliderPointerUpTrigger>(main, "sizeSettingTrigger").OnPointerUp(new PointerEventData(null));
        // A trigger with no action bound is released too, and the test only needs this call not to
        // throw.
        new GameObject("Unbound").AddComponent<SliderPointerUpTrigger>().OnPointerUp(new PointerEventData(null));

        Assert.Equal(700, main.menuManager.saveData.sizeValue);
    }
}
