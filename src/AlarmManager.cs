/*
 * Runs the alarm screen. It builds a row for each alarm in the shared WindowManager list, lets the
 * user add, edit, delete and toggle alarms, and stores them in PlayerPrefs. Start wires the
 * buttons and the hold-to-repeat hour and minute arrows, and loads saved alarms only when the
 * shared list is empty. Each frame, Update steps the held arrow and checks once per new minute for
 * an enabled alarm that matches the clock; on a match it fires alarmAction. Editing moves an alarm
 * out of the list into tmpAlarmData and destroys its row. Save adds it back with a new row, sorts
 * the list and writes it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// アラーム機能。一応プレイヤープレファレンスを使って保存してる。
/// </summary>
public class AlarmManager : MonoBehaviour
{
    //ボタンプレハブ
    [SerializeField] private AlarmElement alarmUIPrefab;

    /// <summary>
    /// Add takes its time from timerInputField. Delete drops the alarm being edited. Save puts the
    /// edited alarm back. Start wires all three.
    /// </summary>
    [SerializeField] private Button buttonAdd;
    [SerializeField] private Button buttonDelete;
    [SerializeField] private Button buttonSave;

    /// <summary>
    /// Start replaces each arrow's trigger list with a pointer-down entry that arms longDownEvent
    /// and a pointer-up entry that clears it.
    /// </summary>
    [SerializeField] private EventTrigger triggerHourUp;
    [SerializeField] private EventTrigger triggerMinuteUp;

    [SerializeField] private EventTrigger triggerHourDown;
    [SerializeField] private EventTrigger triggerMinuteDown;

    //アラームボタンテキスト
    [SerializeField] private TMP_InputField timerInputField;

    //アラームボタン配置先
    [SerializeField] private RectTransform contentTransform;

    //1個ずつ設定したアラームのデータ
    [SerializeField] private List<AlarmData> alarmList => WindowManager.alarmDataList;

    // SE用のオーディオミキサー
    [SerializeField] private AudioMixer audioMixer;

    // SE用のスライダー
    [SerializeField] private Slider seSlider;

    // SE用のスライダーテキスト
    [SerializeField] private TextMeshProUGUI seSliderText;

    // SE用のオーディオソース
    [SerializeField] private AudioSource seAudioSource;

    // SE用のトリガー
    [SerializeField] private SliderPointerUpTrigger seHandleTrigger;

    // 設定画面
    [SerializeField] private MenuPage alarmSettingPage;

    // 一時的なアラームデータ。
    private AlarmData tmpAlarmData = null;

    /// <summary>
    /// The row image for enabled and disabled alarms. CreateAlarmButton and OnAlarmToggle choose it
    /// from the toggle state.
    /// </summary>
    [SerializeField] private Sprite spriteAlarmOn;
    [SerializeField] private Sprite spriteAlarmOff;

    /// <summary>
    /// The two-digit hour and minute on the setting page. The arrows and Save read them with
    /// int.Parse, so they must always hold digits.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI hourText;
    [SerializeField] private TextMeshProUGUI minuteText;

    /// <summary>
    /// Frames since the current arrow press began. It is reset to 0 on pointer down, counted up in
    /// Update and tested by isLongDownFire.
    /// </summary>
    private int mouseButtonCount;

    //ボタン連打時に呼び出すメソッド
    private System.Action longDownEvent;

    /// <summary>
    /// The clock hour and minute of the last alarm check. Both start at 0. Update checks again only
    /// once the clock differs from them.
    /// </summary>
    private int preHour;
    private int preMinute;

    // アラームを鳴らす
    public System.Action alarmAction;

    void Start()
    {
        // Rows for alarms already in the shared list are built first. LoadSaveData then reads
        // PlayerPrefs only if that list is empty.
        foreach (var t in alarmList)
        {
            CreateAlarmButton(t);
        }
        LoadSaveData();
        // Every alarmAction call plays the SE source, and StopAlarm stops it.
        alarmAction += seAudioSource.Play;

        // 追加
        buttonAdd.onClick.RemoveAllListeners();
        buttonAdd.onClick.AddListener(() =>
        {
            // ズレを減らす
            var f = timerInputField.text.Split(":");
            // The text must contain a colon, as in 07:30. Otherwise f[1] does not exist.
            var h = f[0].Trim().ToInt();
            var m = f[1].Trim().ToInt();
            h.DOLog();
            m.DOLog();
            var ad = new AlarmData { hour = h, minute = m, isToggle = false };
            alarmList.Add(ad);
            CreateAlarmButton(ad, true);
            // Setting isOn after creation fires OnAlarmToggle, which updates the sprite and
            // isToggle, and saves the list.
            ad.alarmElement.toggle.isOn = true;
        });
        // 削除
        buttonDelete.onClick.RemoveAllListeners();
        buttonDelete.onClick.AddListener(() =>
        {
            // The edited alarm is already out of the list, so removing it and saving leaves it
            // deleted.
            alarmSettingPage.TriggerMenuPage();
            RemoveAlarm(tmpAlarmData);
            tmpAlarmData = null;
            SaveAlarmData();
        });
        // 保存
        buttonSave.onClick.RemoveAllListeners();
        buttonSave.onClick.AddListener(() =>
        {
            // tmpAlarmData is set by OpenAlarmSettingPage, so Save depends on an alarm having been
            // opened first.
            tmpAlarmData.hour = int.Parse(hourText.text);
            tmpAlarmData.minute = int.Parse(minuteText.text);
            alarmList.Add(tmpAlarmData);
            CreateAlarmButton(tmpAlarmData);
            // Entries at 99:99 are dropped, then the list is sorted, so list order and row order
            // both run by time before the save.
            RemoveEmptyAlarmDatas();
            SortList();
            SaveAlarmData();
            alarmSettingPage.TriggerMenuPage();
        });

        //MixerからSEのボリュームの取得
        if (audioMixer.GetFloat("seVol", out var value)) {
            // The mixer holds decibels, and the slider sits 80 above them: -80 dB shows as 0 and 0
            // dB as 80.
            value += 80;
            seSlider.value = value;
            //スライダーのテキスト表示
            seSliderText.text = ((int)value).ToString();
            OnSESlider(value);
        }

        //SEのスライダーを動かした時の処理
        seSlider.onValueChanged.AddListener(OnSESlider);

        #region ■■■ アラームの時間年月日ボタン関連 ■■■

        // Assigning a new list drops any entries set in the Inspector, so each arrow ends up with
        // exactly these two.
        triggerHourUp.triggers = new List<EventTrigger.Entry>();
        var pointerDownHourUp = new EventTrigger.Entry {eventID = EventTriggerType.PointerDown};
        pointerDownHourUp.callback.AddListener(_ => { StartHourUp(); });
        triggerHourUp.triggers.Add(pointerDownHourUp);
        var pointerUpHourUp = new EventTrigger.Entry {eventID = EventTriggerType.PointerUp};
        pointerUpHourUp.callback.AddListener(OnHourUpPointerUp);
        triggerHourUp.triggers.Add(pointerUpHourUp);

        triggerMinuteUp.triggers = new List<EventTrigger.Entry>();
        var pointerDownMinuteUp = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        pointerDownMinuteUp.callback.AddListener(_ => { StartMinuteUp(); });
        triggerMinuteUp.triggers.Add(pointerDownMinuteUp);
        var pointerUpMinuteUp = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        pointerUpMinuteUp.callback.AddListener(OnMinuteUpPointerUp);
        triggerMinuteUp.triggers.Add(pointerUpMinuteUp);

        triggerHourDown.triggers = new List<EventTrigger.Entry>();
        var pointerDownHourDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        pointerDownHourDown.callback.AddListener(_ => { StartHourDown(); });
        triggerHourDown.triggers.Add(pointerDownHourDown);
        var pointerUpHourDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        pointerUpHourDown.callback.AddListener(OnHourDownPointerUp);
        triggerHourDown.triggers.Add(pointerUpHourDown);

        triggerMinuteDown.triggers = new List<EventTrigger.Entry>();
        var pointerDownMinuteDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
        pointerDownMinuteDown.callback.AddListener(_ => StartMinuteDown());
        triggerMinuteDown.triggers.Add(pointerDownMinuteDown);
        var pointerUpMinuteDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
        pointerUpMinuteDown.callback.AddListener(OnMinuteDownPointerUp);
        triggerMinuteDown.triggers.Add(pointerUpMinuteDown);

        // 時間増加
        void StartHourUp()
        {
            alarmSettingPage.SetSelfRight();
            // Each Start method resets the frame count and replaces longDownEvent, so only the
            // last pressed arrow repeats.
            mouseButtonCount = 0;
            longDownEvent = null;
            longDownEvent += () =>
            {
                // Wraps at 24: 23 steps up to 00. The input field is kept in step because Add
                // reads its time from there.
                hourText.text = ((int.Parse(hourText.text) + 1) % 24).ToString("D2");
                timerInputField.text = $"{hourText.text}:{minuteText.text}";
            };
        }

        // 時間減少
        void StartHourDown()
        {
            alarmSettingPage.SetSelfRight();
            mouseButtonCount = 0;
            longDownEvent = null;
            longDownEvent += () =>
            {
                // Adding 23 instead of subtracting 1 keeps the operand non-negative, so 00 steps
                // down to 23.
                hourText.text = ((int.Parse(hourText.text) + 23) % 24).ToString("D2");
                timerInputField.text = $"{hourText.text}:{minuteText.text}";
            };
        }

        // 分増加
        void StartMinuteUp()
        {
            alarmSettingPage.SetSelfRight();
            mouseButtonCount = 0;
            longDownEvent = null;
            longDownEvent = () =>
            {
                // Wraps at 60: 59 steps up to 00.
                minuteText.text = ((int.Parse(minuteText.text) + 1) % 60).ToString("D2");
                timerInputField.text = $"{hourText.text}:{minuteText.text}";
            };
        }

        // 分減少
        void StartMinuteDown()
        {
            alarmSettingPage.SetSelfRight();
            mouseButtonCount = 0;
            longDownEvent = null;
            longDownEvent += () =>
            {
                // Adding 59 steps 00 down to 59 without a negative remainder.
                minuteText.text = ((int.Parse(minuteText.text) + 59) % 60).ToString("D2");
                timerInputField.text = $"{hourText.text}:{minuteText.text}";
            };
        }

        #endregion
    }

    void Update()
    {
        // longDownEvent is non-null only between an arrow's pointer down and its pointer up. The
        // count starts at 0 and isLongDownFire first passes at 15, so the steps come at frames 15,
        // 20, 25 and so on.
        if (longDownEvent != null)
        {
            if (isLongDownFire(mouseButtonCount))
            {
                longDownEvent();
            }
            mouseButtonCount += 1;
        }

        // 分が変わった時だけ確認するので、同じ分の間に何度も鳴らない
        var now = DateTime.Now;
        // Comparing both fields catches every minute change, including hour rollovers such as
        // 09:59 to 10:00.
        if (now.Hour != preHour || now.Minute != preMinute)
        {
            preHour = now.Hour;
            preMinute = now.Minute;
            // The action fires once per minute, however many enabled alarms match.
            if (alarmList.Any(x => x.isToggle && x.hour == preHour && x.minute == preMinute))
            {
                alarmAction();
            }
        }
    }

    public void StopAlarm()
    {
        // アラーム一時停止
        seAudioSource.Stop();
    }

    /// <summary>
    /// このメソッドを使えばボタンが作られると同時にボタンの動作も決められる
    /// </summary>
    private void CreateAlarmButton(AlarmData data, bool isOpenPage = false)
    {
        // The row is parented under contentTransform. The data keeps a reference to it so
        // RemoveAlarm and SortList can reach it.
        GameObject obj = Instantiate(alarmUIPrefab.gameObject, contentTransform);
        AlarmElement alarmElement = obj.GetComponent<AlarmElement>();
        data.alarmElement = alarmElement;

        // Tweens on a toggle use its hash code as the id, so this stops any tween still running
        // under that id.
        DOTween.Kill(alarmElement.toggle.GetHashCode());
        alarmElement.textMesh.text = data.GetString();
        // isOn is set before this method's listener is attached, so OnAlarmToggle does not run
        // here and nothing is saved.
        alarmElement.toggle.isOn = data.isToggle;
        if (alarmElement.toggle.isOn == true)
        {
            alarmElement.buttonImage.sprite = spriteAlarmOn;
        }
        else
        {
            alarmElement.buttonImage.sprite = spriteAlarmOff;
        }

        if (alarmElement.toggle.onValueChanged == null)
        {
            alarmElement.toggle.onValueChanged = new Toggle.ToggleEvent();
        }

        // The shared first-check flag lets only one row snap to the on position, then clears
        // itself. LoadSaveData also clears it when it reaches the end of the saved keys.
        if (WindowManager.m_alarmFirstCheck == true)
        {
            alarmElement.toggle.transform.localPosition = new Vector3(0, 0, 0);
            WindowManager.m_alarmFirstCheck = false;
        }
        else
        {
            // Rows built for a new alarm skip positioning here. The caller then sets isOn, and
            // OnAlarmToggle moves the knob.
            if (isOpenPage == false)
            {
                if (alarmElement.toggle.isOn == true)
                {
                    alarmElement.toggle.transform.localPosition = new Vector3(0, 0, 0);
                }
                else
                {
                    // An off toggle is moved to the off position, 82, with a tween rather than snapped.
                    alarmElement.toggle.transform.DOLocalMove(new Vector3(82, 0, 0), 0.1f, false)
                        .SetId(alarmElement.toggle.GetHashCode());
                }
            }
        }

        // Replacing the listeners leaves one handler per row. The lambdas capture this row's
        // element and data.
        alarmElement.toggle.onValueChanged.RemoveAllListeners();
        alarmElement.toggle.onValueChanged.AddListener(value =>
        {
            OnAlarmToggle(value, alarmElement, data);
        });

        alarmElement.button.onClick.RemoveAllListeners();
        alarmElement.button.onClick.AddListener(() =>
        {
            OpenAlarmSettingPage(alarmElement, data);
        });
    }

    private void OnAlarmButton(AlarmElement alarmElement, AlarmData data)
    {
        OpenAlarmSettingPage(alarmElement, data);
    }

    void LoadSaveData()
    {
        // The list lives for the session: after a scene reload it is already loaded, and Start has
        // made its rows.
        if (alarmList.Count > 0)
        {
            return;
        }

        // ロードデータ
        for (var i = 0 ;; i++)
        {
            // Keys run time0, time1 and so on without gaps, as SaveAlarmData writes them. The
            // first missing index ends the load.
            string key = $"time{i}";
            bool isKey = PlayerPrefs.HasKey(key);
            if (isKey == false)
            {
                WindowManager.m_alarmFirstCheck = false;
                break;
            }
            else
            {
                // Times are stored as HH:mm strings, so 07:05 parses to hour 7 and minute 5.
                // change{i} is 1 for enabled and 0 or absent for disabled.
                string timeText = PlayerPrefs.GetString($"time{i}", null);
                int change = PlayerPrefs.GetInt($"change{i}", 0);
                DateTime time = DateTime.ParseExact(timeText, "HH:mm", CultureInfo.CurrentCulture);
                alarmList.Add(new AlarmData { hour = time.Hour, minute = time.Minute, isToggle = change != 0 });
            }
        }

        // Rows are built only after the whole list has been read.
        foreach (var alarmData in alarmList)
        {
            CreateAlarmButton(alarmData);
        }
    }

    void SaveAlarmData()
    {
        // セーブデータ。LoadSaveDataと同じキーに一覧の順で書き、後ろの残りは消す
        for (var i = 0; i < alarmList.Count; i++)
        {
            // Example: shrinking from three alarms to two rewrites time0 and time1. The second
            // loop then deletes time2 and change2 and stops at the absent time3.
            PlayerPrefs.SetString($"time{i}", alarmList[i].GetString());
            PlayerPrefs.SetInt($"change{i}", alarmList[i].isToggle ? 1 : 0);
        }
        for (var i = alarmList.Count; PlayerPrefs.HasKey($"time{i}"); i++)
        {
            PlayerPrefs.DeleteKey($"time{i}");
            PlayerPrefs.DeleteKey($"change{i}");
        }
    }

    /// <summary>
    /// Counting from the press, this is false up to 14, then true at 15, 20, 25 and every fifth
    /// frame after, since (15 - 9) % 5 is 1.
    /// </summary>
    private bool isLongDownFire(int cnt)
    {
        return cnt > 10 && (cnt - 9) % 5 == 1;
    }

    /// <summary>
    /// Fills the setting page texts with two-digit values, so hour 7 becomes 07.
    /// </summary>
    private void ApplyButtonText(AlarmData data, TMP_InputField inputField)
    {
        hourText.text = data.hour.ToString("D2");
        minuteText.text = data.minute.ToString("D2");
        // メニューからボタンを開けた時のタイマーインプットフィールドの初期値は上の文字と同じ
        inputField.text = $"{hourText.text}:{minuteText.text}";
    }

    /// <summary>
    /// Maps the slider to the mixer by subtracting 80, so slider 50 sets seVol to -30 dB. The label
    /// shows the slider value truncated to an int.
    /// </summary>
    private void OnSESlider(float value)
    {
        audioMixer.SetFloat("seVol", value - 80);
        seSliderText.text = ((int)value).ToString();
    }

    private void SetUpSESlider()
    {
        //MixerからBGMのボリュームの取得
        if (audioMixer.GetFloat("seVol", out var value)) {
            value += 80;
            seSlider.value = value;
            //スライダーのテキスト表示
            seSliderText.text = ((int)value).ToString();
            OnSESlider(value);
        }
    }

    /// <summary>
    /// A click count of three or more sets the slider to 1. The slider's change event then runs
    /// OnSESlider, which sets -79 dB.
    /// </summary>
    public void OnSeHandle(BaseEventData data) {
        //PointerEventDataに変換で来たらtrueが帰ってくる
        if (data is PointerEventData pointerEventData)
        {
            if (3 <= pointerEventData.clickCount) {
                seSlider.value = 1;
            }
        }
    }

    /// <summary>
    /// Destroys the linked row, if any, then removes the data by reference. Data that is not in the
    /// list leaves the list unchanged.
    /// </summary>
    private void RemoveAlarm(AlarmData data)
    {
        if (data.alarmElement != null)
        {
            GameObject.Destroy(data.alarmElement.gameObject);
        }
        alarmList.Remove(data);
    }

    /// <summary>
    /// An entry at 99:99 counts as empty. Matches are collected first and removed afterwards,
    /// because removing while indexing forward would skip the entry after each removal.
    /// </summary>
    private void RemoveEmptyAlarmDatas()
    {
        var removeTargetList = new List<AlarmData>();
        for (var i = 0; i < alarmList.Count; i++)
        {
            var data = alarmList[i];
            if (data.hour == 99 && data.minute == 99)
            {
                removeTargetList.Add(data);
            }
        }

        foreach (var data in removeTargetList)
        {
            RemoveAlarm(data);
        }
    }

    /// <summary>
    /// Requires every alarm to have a row. OrderBy and ThenBy keep equal times in their relative
    /// order. For example, 07:30, 06:45, 07:05 becomes 06:45, 07:05, 07:30.
    /// </summary>
    private void SortList()
    {
        if (alarmList.Count == 0)
        {
            return;
        }

        var sortedList = alarmList.OrderBy(x => x.hour).ThenBy(x => x.minute).ToList();
        alarmList.Clear();
        alarmList.AddRange(sortedList);
        // Moving each row to the end in list order makes the sibling order under contentTransform
        // match the sorted list.
        foreach (var alarmData in alarmList)
        {
            alarmData.alarmElement.gameObject.transform.SetAsLastSibling();
        }
    }

    private (bool isValid, string time, int hour, int minute) GetStringHourMinute(string str)
    {
        int colonIndex = str.IndexOf(":", StringComparison.Ordinal);
        if (colonIndex == -1)
        {
            return (false, null, 0, 0);
        }

        //時間と分に分ける
        string digits = "";
        for (int i = 0; i < str.Length; i++)
        {
            if (i == colonIndex)
            {
                continue;
            }

            digits += str[i];
        }

        // 時間をつくる
        string hourstr = "";
        hourstr += digits[0];
        hourstr += digits[1];

        // 負数は0
        if (int.TryParse(hourstr, out int hourint))
        {
            if (hourint < 0)
            {
                hourint = 0;
            }
            else if (hourint > 23)
            {
                hourint = 23;
            }
        }

        // 分をつくる
        string minutestr = "";
        minutestr += digits[2];
        minutestr += digits[3];

        // 0以下はスルー
        if (int.TryParse(minutestr, out int minuteint))
        {
            if (minuteint < 0)
            {
                minuteint = 0;
            }
            else if (minuteint > 59)
            {
                minuteint = 59;
            }
        }

        return (true, $"{hourstr}:{minutestr}", hourint, minuteint);
    }

    /// <summary>
    /// Starts an edit. The alarm leaves the list and its row is destroyed. tmpAlarmData carries a
    /// copy of its values until Save adds it back or Delete drops it.
    /// </summary>
    private void OpenAlarmSettingPage(AlarmElement alarmElement, AlarmData alarmData)
    {
        alarmSettingPage.SetSelfLeft();
        alarmList.Remove(alarmData);

        //元のボタンは消える。
        RemoveAlarm(alarmData);

        // The copy keeps the old row reference. On Save, CreateAlarmButton replaces it with the
        // new row.
        tmpAlarmData = new AlarmData
        {
            hour = alarmData.hour,
            minute = alarmData.minute,
            isToggle = alarmData.isToggle,
            alarmElement = alarmElement
        };
        foreach (var t in alarmList)
        {
            Debug.Log($"CalrinexDebug_{t.hour}:{t.minute}");
        }
        // Loads the page texts and the input field from the alarm being edited.
        ApplyButtonText(alarmData, timerInputField);
    }

    /// <summary>
    /// Moves the knob to x 0 for on or x 82 for off, then stores the state and saves the whole
    /// list. Whether it snaps or tweens over 0.2 seconds depends on where the knob is.
    /// </summary>
    private void OnAlarmToggle(bool value, AlarmElement alarmElement, AlarmData alarmData)
    {
        if (value == true)
        {
            var LocalPosition = alarmElement.toggle.transform.localPosition;
            if (LocalPosition == new Vector3(0,0,0))
            {

            }
            else
            {
                // Tweens only when the knob is not already at 0.
                alarmElement.toggle.transform.DOLocalMove(new Vector3(0, 0, 0), 0.2f, false)
                    .SetId(alarmElement.toggle.GetHashCode());
            }
            alarmElement.buttonImage.sprite = spriteAlarmOn;
        }
        else
        {
            var LocalPosition = alarmElement.toggle.transform.localPosition;
            if (LocalPosition == new Vector3(0, 0, 0))
            {
                // A knob exactly at the on position snaps straight to off instead of tweening.
                alarmElement.toggle.transform.localPosition = new Vector3(82, 0, 0);
            }
            else if (LocalPosition == new Vector3(82, 0, 0))
            {

            }
            else
            {
                // A knob between the two positions, for example mid-tween, is tweened the rest of
                // the way to 82.
                alarmElement.toggle.transform.DOLocalMove(new Vector3(82, 0, 0), 0.2f, false)
                    .SetId(alarmElement.toggle.GetHashCode());
            }
            alarmElement.buttonImage.sprite = spriteAlarmOff;
        }
        // Saving here writes every toggle change straight away.
        alarmData.isToggle = value;
        alarmElement.toggle.GetHashCode().DOLog();
        SaveAlarmData();
    }

    /// <summary>
    /// Each pointer-up handler clears longDownEvent, which stops Update from repeating the step.
    /// </summary>
    private void OnHourUpPointerUp(BaseEventData data)
    {
        longDownEvent = null;
    }

    private void OnMinuteDownPointerUp(BaseEventData data)
    {
        longDownEvent = null;
    }

    private void OnMinuteUpPointerUp(BaseEventData data)
    {
        longDownEvent = null;
    }

    private void OnHourDownPointerUp(BaseEventData data)
    {
        longDownEvent = null;
    }
}
