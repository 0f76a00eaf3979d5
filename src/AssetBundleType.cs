/// <summary>
/// Where the model comes from: the sys folder, a user mod, or one of the skin bundles.
/// </summary>
public enum AssetBundleType
{
    Sys,
    Custom,
    Skin_Default,
    Skin_Beginning,
    Skin_SecondStage,
    Skin_Battle,
}
