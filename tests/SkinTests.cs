/*
 * Tests for the skin cipher, the asset bundle loader and DLC ownership. The cipher test recomputes
 * the expected text with .NET AES in CBC mode, using the private key and IV constants of SimpleAES
 * read by reflection. The loader tests use the test flag, a missing file and an unreadable file.
 * The DLC test switches store ownership through a test hook and restores it.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Steamworks;
using TMPro;
using UnityEngine;
using Xunit;

public class SkinTests : SceneTest
{
    [Fact]
    public void AesEncryptGivesTheBase64OfTheCipherTextAndRefusesEmptyText()
    {
        string Constant(string name) => (string)typeof(SimpleAES).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        using var aes = Aes.Create();
        aes.Key = Encoding.UTF8.GetBytes(Constant("fileKey"));
        // EncryptCbc pads with PKCS7 by default, so equal output also shows that AesEncrypt pads
        // that way.
        var expected = aes.EncryptCbc(Encoding.UTF8.GetBytes("こんにちは mascot"), Encoding.UTF8.GetBytes(Constant("fileIv")));

        Assert.Equal(Convert.ToBase64String(expected), SimpleAES.AesEncrypt("こんにちは mascot"));
        Assert.Throws<ArgumentException>(() => SimpleAES.AesEncrypt(""));
        Assert.Throws<ArgumentException>(() => SimpleAES.AesEncrypt(null));
    }

    [Fact]
    public void LoadAssetBundleSkipsOnTheTestFlagUnloadsTheOldBundleAndTakesItsCatchPathForAMissingFile()
    {
        var bundle = AssetBundle.LoadFromMemory(new byte[0]);
        // With the flag set, the loader returns false and leaves the passed bundle as it was.
        PlayerPrefs.SetInt("AvoidNonLoadTest", 1);
        Assert.False(AssetBundleLoader.LoadAssetBundle(ref bundle, AssetBundleType.Skin_Default));
        Assert.NotNull(bundle);

        PlayerPrefs.SetInt("AvoidNonLoadTest", 0);
        // With the flag cleared, the old bundle is unloaded and the ref is set to null. The
        // missing default skin file is logged, yet the call still returns true.
        Assert.True(AssetBundleLoader.LoadAssetBundle(ref bundle, AssetBundleType.Skin_Default));
        Assert.Null(bundle);
        Assert.Contains(logs, l => l.StartsWith("Log: Could not find") && l.Contains(Path.Combine("StreamingAssets", "avatar.tgas")));

        bundle = AssetBundle.LoadFromMemory(new byte[0]);
        // For Sys the call returns false but still clears the bundle.
        Assert.False(AssetBundleLoader.LoadAssetBundle(ref bundle, AssetBundleType.Sys));
        Assert.Null(bundle);
    }

    [Fact]
    public void APaidSkinBesideTheDataFolderTakesTheCatchPathOnTheRefusedDecrypt()
    {
        var path = Directory.GetParent(Application.dataPath) + "/avatarhapuppi1.tgas";
        // The finally removes this file even when an assertion fails.
        File.WriteAllText(path, "not a skin");
        try
        {
            AssetBundle bundle = null;
            Assert.True(AssetBundleLoader.LoadAssetBundle(ref bundle, AssetBundleType.Skin_Beginning));
            Assert.Null(bundle);
            Assert.Contains("Log: decrypting the skin files is not part of this build", logs);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void IsInstalledDLCAnswersUnpaidFromTheStoreAndTrueOnceTheDLCsAreOwned()
    {
        Startup.BuildScene();
        Frames(1);

        Assert.False(DlcManager.IsInstalledDLC(AssetBundleType.Skin_Beginning));
        Assert.False(DlcManager.IsInstalledDLC(AssetBundleType.Skin_SecondStage));
        Assert.True(DlcManager.IsInstalledDLC(AssetBundleType.Skin_Default));
        Frames(1);
        // One more frame is needed before the debug text shows this message.
        Assert.Equal("DLCが未導入で再試行できない", Field<TextMeshProUGUI>(DebugText.Instance, "debugTextMesh").text);

        SteamApps.SetOwnedForTest(new AppId_t(DlcManager.DlcDataList[0].AppId), true);
        SteamApps.SetOwnedForTest(new AppId_t(DlcManager.DlcDataList[1].AppId), true);
        try
        {
            Assert.True(DlcManager.IsInstalledDLC(AssetBundleType.Skin_Beginning));
            Assert.True(DlcManager.IsInstalledDLC(AssetBundleType.Skin_SecondStage));
        }
        finally
        {
            // Ownership is static test state, so it is restored here to leave later tests
            // unaffected.
            SteamApps.SetOwnedForTest(new AppId_t(DlcManager.DlcDataList[0].AppId), false);
            SteamApps.SetOwnedForTest(new AppId_t(DlcManager.DlcDataList[1].AppId), false);
        }
    }
}
