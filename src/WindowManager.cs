using System.Collections.Generic;

/// <summary>
/// State the menu windows share for the whole session.
/// </summary>
public static class WindowManager
{
    /// <summary>
    /// The alarms, in the order their rows are shown.
    /// </summary>
    public static List<AlarmData> alarmDataList = new List<AlarmData>();

    /// <summary>
    /// True until the first alarm row after startup has been placed.
    /// </summary>
    public static bool m_alarmFirstCheck = true;
}
