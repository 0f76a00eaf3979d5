/*
 * Holds one alarm's time, its on/off state and its UI row. GetString pads both parts to two
 * digits, so 7 and 5 give 07:05.
 */
using System;

/// <summary>
/// アラームの時間予約
/// </summary>
[Serializable]
public class AlarmData
{
    public int hour;
    public int minute;
    public bool isToggle;
    public AlarmElement alarmElement;

    public string GetString()
    {
        string hourStr = hour.ToString("D2");
        string minuteStr = minute.ToString("D2");
        return $"{hourStr}:{minuteStr}";
    }
}
