/*
 * Drives the alarm screen of the built scene through its own event objects: button onClick events
 * are invoked directly, EventTriggers get pointer down and up by hand, and frames are stepped
 * between. Each check compares the visible rows, read in the child order of contentTransform, with
 * WindowManager.alarmDataList, a static list that outlives a scene reset, which the last test
 * relies on. AlarmManager's private members are read and set by name with Field and SetField.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AlarmTests : SceneTest
{
    private AlarmManager alarm;

    /// <summary>
    /// Saved pair i goes to the keys time{i} and change{i}, so ("08:15", 1), ("06:00", 0) writes
    /// time0 = 08:15, change0 = 1, time1 = 06:00, change1 = 0. With no pairs nothing is written and
    /// earlier PlayerPrefs stay. One frame runs before AlarmManager is looked up.
    /// </summary>
    private void Build(params (string time, int on)[] saved)
    {
        for (int i = 0; i < saved.Length; i++)
        {
            PlayerPrefs.SetString($"time{i}", saved[i].time);
            PlayerPrefs.SetInt($"change{i}", saved[i].on);
        }
        Startup.BuildScene();
        Frames(1);
        alarm = Find<AlarmManager>("/MainCharacter/Alarm/AlarmManager");
    }

    private string[] Rows() => Field<RectTransform>(alarm, "contentTransform").Cast<Transform>()
        .Select(t => t.GetComponent<AlarmElement>().textMesh.text).ToArray();

    /// <summary>
    /// Looks the row up by its alarm's text in WindowManager.alarmDataList, and First throws when
    /// no alarm has that text.
    /// </summary>
    private AlarmElement Row(string time) => WindowManager.alarmDataList.First(a => a.GetString() == time).alarmElement;

    private void Click(string button) => Field<Button>(alarm, button).onClick.Invoke();

    private void Add(string text)
    {
        Field<TMP_InputField>(alarm, "timerInputField").text = text;
        Click("buttonAdd");
    }

    private void Hold(string trigger, int frames)
    {
        var eventTrigger = Field<EventTrigger>(alarm, trigger);
        eventTrigger.OnPointerDown(new PointerEventData(null));
        Frames(frames);
        eventTrigger.OnPointerUp(new PointerEventData(null));
    }

    private string Hour => Field<TextMeshProUGUI>(alarm, "hourText").text;
    private string Minute => Field<TextMeshProUGUI>(alarm, "minuteText").text;

    [Fact]
    public void SavedAlarmsLoadAndTheRowsFollowAddEditSaveAndDelete()
    {
        Build(("08:15", 1), ("06:00", 0));
        Assert.Equal(new[] { "08:15", "06:00" }, Rows());
        Assert.True(Row("08:15").toggle.isOn);
        Assert.False(Row("06:00").toggle.isOn);

        Add("07:30");
        Assert.True(Row("07:30").toggle.isOn);

        Row("08:15").button.onClick.Invoke();
        var page = Find<MenuManager>("/Menu").alarmSettingPage;
        Assert.True(page.gameObject.activeSelf);
        Assert.Equal("08", Hour);
        // Holding for 16 frames steps the hour once, from 08 to 09, so saving turns 08:15 into
        // 09:15.
        Hold("triggerHourUp", 16);
        Click("buttonSave");
        Frames(1);
        Assert.False(page.gameObject.activeSelf);
        // Save sorts the rows. Before it they stood in load order, with the added 07:30 last.
        Assert.Equal(new[] { "06:00", "07:30", "09:15" }, Rows());
        Assert.Equal(new[] { "06:00", "07:30", "09:15" }, WindowManager.alarmDataList.Select(a => a.GetString()));
        Assert.True(Row("09:15").toggle.isOn);

        Row("07:30").button.onClick.Invoke();
        Click("buttonDelete");
        Frames(1);
        Assert.Equal(new[] { "06:00", "09:15" }, Rows());
        Assert.Equal(2, WindowManager.alarmDataList.Count);
        AssertNoException();
    }

    [Fact]
    public void TheRowToggleSwitchesSpritePositionAndFlag()
    {
        Build(("08:15", 1), ("06:00", 0));
        var row = Row("08:15");

        row.toggle.isOn = false;
        Assert.Same(Field<Sprite>(alarm, "spriteAlarmOff"), row.buttonImage.sprite);
        Assert.Equal(new Vector3(82, 0, 0), row.toggle.transform.localPosition);
        Assert.False(WindowManager.alarmDataList[0].isToggle);

        row.toggle.isOn = true;
        Frames(15);
        Assert.Same(Field<Sprite>(alarm, "spriteAlarmOn"), row.buttonImage.sprite);
        Assert.Equal(Vector3.zero, row.toggle.transform.localPosition);
        Assert.True(WindowManager.alarmDataList[0].isToggle);
        Assert.Equal(new Vector3(82, 0, 0), Row("06:00").toggle.transform.localPosition);
    }

    [Fact]
    public void AHeldStepFiresAfterMoreThanTenFramesThenEveryFifthAndWraps()
    {
        Build(("23:00", 1));
        Row("23:00").button.onClick.Invoke();

        // Starting from 23:00, 15 frames of Hour Up fire nothing, and 16 frames fire one step,
        // wrapping 23 to 00. 21 frames of Minute Down fire two steps, 00 to 59 to 58, and the
        // input field follows with 00:58.
        Hold("triggerHourUp", 15);
        Assert.Equal("23", Hour);
        Hold("triggerHourUp", 16);
        Assert.Equal("00", Hour);
        Hold("triggerMinuteDown", 21);
        Assert.Equal("58", Minute);
        Assert.Equal("00:58", Field<TMP_InputField>(alarm, "timerInputField").text);
        // Ten more frames after the release change nothing, so steps fire only while the trigger
        // is held.
        Frames(10);
        Assert.Equal("58", Minute);
        // One step down from 00 wraps to 23, and one step up from 58 gives 59.
        Hold("triggerHourDown", 16);
        Assert.Equal("23", Hour);
        Hold("triggerMinuteUp", 16);
        Assert.Equal("59", Minute);
    }

    [Fact]
    public void SaveDropsEmptyAlarmsAndSortsByHourThenMinute()
    {
        Build(("10:05", 1), ("10:00", 1));
        Add("99:99");
        Add("09:59");

        Row("10:05").button.onClick.Invoke();
        Click("buttonSave");
        Frames(1);

        // The order is by hour, then by minute: 09:59, then 10:00, then 10:05. The added 99:99 is
        // no longer in the list.
        Assert.Equal(new[] { "09:59", "10:00", "10:05" }, WindowManager.alarmDataList.Select(a => a.GetString()));
        Assert.Equal(new[] { "09:59", "10:00", "10:05" }, Rows());
    }

    [Fact]
    public void AnAddWithoutAColonThrowsAndAddsNothing()
    {
        Build();

        Field<TMP_InputField>(alarm, "timerInputField").text = "0730";
        // With no colon in the text, the click throws IndexOutOfRangeException, and the assert
        // below shows no alarm was kept.
        Assert.Throws<IndexOutOfRangeException>(() => Click("buttonAdd"));

        Assert.Empty(WindowManager.alarmDataList);
    }

    [Fact]
    public void TheSESliderShowsTheMixerVolumePlus80AndATripleClickSetsIt1()
    {
        Build();
        var mixer = Field<AudioMixer>(alarm, "audioMixer");
        var slider = Field<Slider>(alarm, "seSlider");
        // The slider reads 60 on load. Setting it to 30 writes 30 - 80 = -50 to seVol.
        Assert.Equal(60, slider.value);
        Assert.Equal("60", Field<TextMeshProUGUI>(alarm, "seSliderText").text);

        slider.value = 30;
        mixer.GetFloat("seVol", out var db);
        Assert.Equal(-50, db);

        // A double click leaves the value alone. A triple click sets it to 1, which writes 1 - 80
        // = -79.
        alarm.OnSeHandle(new PointerEventData(null) { clickCount = 2 });
        Assert.Equal(30, slider.value);
        alarm.OnSeHandle(new PointerEventData(null) { clickCount = 3 });
        Assert.Equal(1, slider.value);
        mixer.GetFloat("seVol", out db);
        Assert.Equal(-79, db);
    }

    [Fact]
    public void AnAlarmThatIsOnRingsOnceWhenItsMinuteBegins()
    {
        // The current and the next minute, so that one of them matches even if the minute turns.
        var now = DateTime.Now;
        var times = new[] { now, now.AddMinutes(1) }.Select(t => t.ToString("HH:mm")).ToArray();
        // Both matching alarms start off, and the third, two hours ahead, is on, so the first
        // check has no alarm that is both on and due.
        Build((times[0], 0), (times[1], 0), (now.AddHours(2).ToString("HH:mm"), 1));
        var source = Field<AudioSource>(alarm, "seAudioSource");
        // preHour is set to -1 before each checked frame, so the stored hour matches no real hour
        // when that frame checks the alarms.
        SetField(alarm, "preHour", -1);
        Frames(1);
        Assert.False(source.isPlaying);

        foreach (var time in times)
        {
            Row(time).toggle.isOn = true;
        }
        SetField(alarm, "preHour", -1);
        Frames(1);
        Assert.True(source.isPlaying);

        // Only the alarm that rang stays on, so a turning minute rings nothing either.
        var rang = $"{Field<int>(alarm, "preHour"):D2}:{Field<int>(alarm, "preMinute"):D2}";
        // rang is formatted like the rows, so preHour 7 and preMinute 5 give 07:05. Single throws
        // unless rang equals exactly one of the two times, so this also checks which alarm rang.
        Row(times.Single(t => t != rang)).toggle.isOn = false;
        alarm.StopAlarm();
        Frames(2);
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void ChangedAlarmsComeBackAsTheyWereAfterASceneReloadAndARestart()
    {
        // Changes in one session: 07:30 is added, 08:15 is turned off, 06:00 is moved to 07:00 and
        // saved, and 12:00 is deleted.
        Build(("08:15", 1), ("06:00", 1), ("12:00", 0));
        Add("07:30");
        Row("08:15").toggle.isOn = false;
        Row("06:00").button.onClick.Invoke();
        Hold("triggerHourUp", 16);
        Click("buttonSave");
        Row("12:00").button.onClick.Invoke();
        Click("buttonDelete");
        Frames(1);
        Assert.Equal(new[] { "07:00", "07:30", "08:15" }, Rows());

        // A scene reload keeps the session's list.
        EngineLoop.Reset(persistent);
        // Build with no pairs writes nothing, so these rows come from the list kept in
        // WindowManager.alarmDataList.
        Build();
        Assert.Equal(new[] { "07:00", "07:30", "08:15" }, Rows());
        Assert.Equal(3, WindowManager.alarmDataList.Count);

        EngineLoop.Reset(persistent);
        // Once the static list is cleared, the rows can only come from what was stored. The on
        // flags must match too: 07:00 and 07:30 on, 08:15 off.
        WindowManager.alarmDataList.Clear();
        Build();
        Assert.Equal(new[] { "07:00", "07:30", "08:15" }, Rows());
        Assert.Equal(new[] { true, true, false }, Rows().Select(t => Row(t).toggle.isOn));
    }
}
