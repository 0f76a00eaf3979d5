/*
 * Record marked Serializable that holds alarms, volume, size, the tutorial flag, preset index,
 * mascot and language choices, scale, desktop size and mod name.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SaveData
{
	public List<AlarmData> alarmDataList;

	public float seVol;

	public float sizeValue;

	public bool isNoTutorial;

	public int presetSettingIndex;

	public AssetBundleType mascotType;

	public LanguageType languageType;

	public float hpScale;

	public int desktopWidth;

	public int desktopHeight;

	public string modName;
}
