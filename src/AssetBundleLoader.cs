/*
 * Loads one AssetBundle into a caller-held reference. The AssetBundleType picks an encrypted text
 * file, which is read whole, passed through SimpleAES.AesDecrypt with datakey, Base64-decoded and
 * given to AssetBundle.LoadFromMemory. Any bundle the caller already holds is unloaded first, so
 * the reference never keeps two bundles. DecryptAssetLoad runs the same decrypt-and-decode chain
 * on a TextAsset stored inside an already loaded bundle.
 */
using System;
using System.IO;
using UnityEngine;


public static class AssetBundleLoader
{
    /// <summary>
    /// The same key serves both the bundle files and the TextAssets read by DecryptAssetLoad.
    /// </summary>
    private const string datakey = "REPLACE_WITH_ASSET_DATA_KEY_____";

    /// <param name="currentLoadAssetBundle">外部でNullチェック必須</param>
    public static bool LoadAssetBundle(ref AssetBundle currentLoadAssetBundle, AssetBundleType type)
    {
        // When the AvoidNonLoadTest preference is 1, the method returns false before touching the
        // caller's bundle, so the existing reference stays loaded.
        if (PlayerPrefs.GetInt("AvoidNonLoadTest") == 1)
        {
            return false;
        }

        if (currentLoadAssetBundle != null)
        {
            // Unload(true) also destroys assets already taken from the bundle. The reference is
            // then nulled, so if a later step fails the caller is left holding null.
            currentLoadAssetBundle.Unload(true);
            currentLoadAssetBundle = null;
            GC.Collect();
        }

        try
        {
            string streamingAssetsPath = Application.streamingAssetsPath;
            string path = "";
            string aesStr = null;
            switch (type)
            {
                case AssetBundleType.Skin_Default:
                    // Skin_Default comes from StreamingAssets, while the other three skins are
                    // read from the folder above Application.dataPath.
                    path = streamingAssetsPath + "/avatar.tgas";
                    using (StreamReader reader = new StreamReader(path))
                    {
                        aesStr = reader.ReadToEnd();
                    }

                    break;
                case AssetBundleType.Skin_Beginning:
                    path = Directory.GetParent(Application.dataPath) + "/avatarhapuppi1.tgas";
                    using (StreamReader reader = new StreamReader(path))
                    {
                        aesStr = reader.ReadToEnd();
                    }

                    break;
                case AssetBundleType.Skin_SecondStage:
                    path = Directory.GetParent(Application.dataPath) + "/avatarhapuppi2.tgas";
                    using (StreamReader reader = new StreamReader(path))
                    {
                        aesStr = reader.ReadToEnd();
                    }

                    break;
                case AssetBundleType.Skin_Battle:
                    path = Directory.GetParent(Application.dataPath) + "/avatarhapuppi3.tgas";
                    using (StreamReader reader = new StreamReader(path))
                    {
                        aesStr = reader.ReadToEnd();
                    }

                    break;
            }

            // A type without a case leaves path empty and loads nothing.
            if (path == "")
            {
                return false;
            }


            string decrypt_str = SimpleAES.AesDecrypt(aesStr, datakey);
            byte[] assetFile = Convert.FromBase64String(decrypt_str);
            if (assetFile == null)
            {
                Debug.Log("AssetBundle Read Fail Empty File. \nPath : " + path);
                return false;
            }

            currentLoadAssetBundle = AssetBundle.LoadFromMemory(assetFile);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

        // This line is reached after a successful load and also after an exception in the try
        // block has been logged, such as a missing file. A true result therefore does not by
        // itself mean the reference holds a bundle.
        return true;
    }

    private static void DecryptAssetLoad(ref AssetBundle currentLoadAssetBundle, string assetName)
    {
        string str = "AssetBundles/" + assetName;
        // The asset is looked up under the AssetBundles/ prefix; for example, assetName "skin"
        // loads "AssetBundles/skin".
        string text = currentLoadAssetBundle.LoadAsset<TextAsset>(str).text;
        try
        {
            string decrypt_str = SimpleAES.AesDecrypt(text, datakey);
            byte[] array = Convert.FromBase64String(decrypt_str);
            if (array == null)
            {
                Debug.Log("AssetBundle Read Fail Empty File. \nPath : " + str);
            }

            AssetBundle.LoadFromMemory(array);
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }

        return;
    }
}
