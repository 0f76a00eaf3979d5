/// <summary>
/// Flags the settings tool raises for the app to pick up on its next frame.
/// </summary>
public static class PythonSettingUtility
{
    public static bool isUpdate;
    public static bool isReturnToDefaultModel;
    public static bool isArmIkSetting;
    public static bool isUpdateMoveLimit;
}
