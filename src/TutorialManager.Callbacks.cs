using UnityEngine;

public partial class TutorialManager
{
    // チュートリアルのウェブサイト。アドレスはソースに無いので仮のもの // the tutorial website; its address is not in the sources, so this one stands in
    private const string webSiteUrl = "https://example.com/";

    // 言語が変わったら同じ番号の新しい言語のSpriteを表示 // show the new language's sprite at the same index
    private void OnLanguageChanged(int languageIndex)
    {
        mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
        indexTextMesh.text = index + 1 + " / " + tutorialSpritesList[languageIndex].sprites.Length;
    }

    private void OnWebSiteButtonClick()
    {
        Application.OpenURL(webSiteUrl);
    }
}
