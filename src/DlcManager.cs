using System;
using Steamworks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class DlcManager
{
    public struct DlcData
    {
        public AssetBundleType Type;
        public uint AppId;

        public DlcData(AssetBundleType type, uint appId)
        {
            Type = type;
            AppId = appId;
        }
    }

    public static DlcData[] DlcDataList =
    {
        new DlcData(AssetBundleType.Skin_Beginning, 0),
        new DlcData(AssetBundleType.Skin_SecondStage, 0),
        new DlcData(AssetBundleType.Skin_Battle, 0),
    };

    public static bool IsInstalledDLC(AssetBundleType abType)
    {
#if STEAM_BUILD || !UNITY_EDITOR
        for (int i = 0; i < DlcDataList.Length; i++)
        {
            if (DlcDataList[i].Type != abType)
            {
                continue;
            }

            if (SteamApps.BIsDlcInstalled(new AppId_t(DlcDataList[i].AppId)) == false)
            {
                DebugText.Add(() => "DLCが未導入のため再試行", DebugText.Instance);

                // 再試行
                if (SteamApps.InstallDLC(new AppId_t(DlcDataList[i].AppId)) == false)
                {
                    // 再試行できない
                    DebugText.Add(() => "DLCが未導入で再試行できない", DebugText.Instance);
                    return false;
                }
            }
        }
        
        if(abType == AssetBundleType.Skin_SecondStage)
        {
            return SteamApps.BIsDlcInstalled(new AppId_t(DlcDataList[0].AppId)) &&
                   SteamApps.BIsDlcInstalled(new AppId_t(DlcDataList[1].AppId));
        }
#else
            for (int i = 0; i < DlcDataList.Length; i++)
            {
                if (DlcDataList[i].Type != abType)
                {
                    continue;
                }

                if (SteamApps.BIsDlcInstalled(new AppId_t(DlcDataList[i].AppId)) == false)
                {
                    DebugText.Add(() => "DLCが未導入のため再試行", DebugText.Instance);
                    return false;
                }
            }
#endif

        return true;
    }
}
