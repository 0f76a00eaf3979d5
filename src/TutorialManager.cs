/*
 * Shows a paged tutorial: Start picks the sprite set for the current locale, shows page one with a
 * "1 / N" counter, and wires a click on this object and both buttons to move a shared index with
 * wrap-around. All three handlers read the same index field and the languageIndex local captured
 * in Start, so they keep using that slot of tutorialSpritesList. Start also subscribes
 * OnLanguageChanged to the locale event and routes the website button to OnWebSiteButtonClick.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class TutorialManager : MonoBehaviour
{
    // 教程SpriteのIndex // tutorial sprite index
    private int index;
    // シーンに表示されている教程Sprite // tutorial sprite that appear on the scene
    [SerializeField]
    private TutorialSprites[] tutorialSpritesList;
    [SerializeField]
    private Image mainImage;
    [SerializeField]
    private Button leftButton;              // 1つ進むボタン // next button
    [SerializeField]
    private Button rightButton;             // 1つ戻るボタン // previous button
    [SerializeField]
    private TextMeshProUGUI indexTextMesh;	// インデックス番号1/10 // index number describe such as 1/10
    [SerializeField]
    private MenuPage page;	                // TutorialPage格納用 // save TutorialPage
    [SerializeField]
    private Toggle toggle;

    // アプリが使用するSprite一覧 // list of applicationd Sprite
    private Dictionary<LanguageType, Sprite[]> spritesDictionary;
    [SerializeField]
    private Button webSiteButton;

    void Start()
    {
        // The enum's numeric value indexes tutorialSpritesList directly, so the array order must
        // match LanguageType, and each set needs at least one sprite for page one.
        int languageIndex = (int)LocaleManager.Instance.CurrentLocaleType;


        // 現在の言語のSprite一覧との切り替え // change applicationd sprite according to current language
        mainImage.sprite = tutorialSpritesList[languageIndex].sprites[0];

        indexTextMesh.text = "1 / " + tutorialSpritesList[languageIndex].sprites.Length;
        LocaleManager.OnLanguageIndex += OnLanguageChanged;

        // If this object has no EventTrigger, Add returns without doing anything, and clicking the
        // image itself does nothing.
        EventTriggerUtility.Add(
           GetComponent<EventTrigger>(),
           EventTriggerType.PointerClick,
           x =>
           {
               index++;
               // Wrap example with 5 sprites: from index 4 the increment gives 5, which fails the
               // test, so index resets to 0 and the counter reads "1 / 5".
               if (index < tutorialSpritesList[languageIndex].sprites.Length)
               {
                   mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
               }
               else
               {
                   index = 0;
                   mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
               }
               // index + 1 is added as integers before the string joins, giving the 1-based page
               // number.
               indexTextMesh.text = index + 1 + " / " + tutorialSpritesList[languageIndex].sprites.Length;
           }
        );

        rightButton.onClick.AddListener(() =>
        {
            index--;

            // Going back from the first page gives -1, which wraps to the last page; with 5
            // sprites index becomes 4 and the counter reads "5 / 5".
            if (index < 0)
            {
                index = tutorialSpritesList[languageIndex].sprites.Length - 1;
                mainImage.sprite = tutorialSpritesList[languageIndex].sprites[tutorialSpritesList[languageIndex].sprites.Length - 1];
                indexTextMesh.text = index + 1 + " / " + tutorialSpritesList[languageIndex].sprites.Length;
            }
            else
            {
                mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
                indexTextMesh.text = index + 1 + " / " + tutorialSpritesList[languageIndex].sprites.Length;
            }

        });

        // Moves forward exactly as the click on this object does.
        leftButton.onClick.AddListener(() =>
        {
            index++;
            if (index < tutorialSpritesList[languageIndex].sprites.Length)
            {
                mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
            }
            else
            {
                index = 0;
                mainImage.sprite = tutorialSpritesList[languageIndex].sprites[index];
            }
            indexTextMesh.text = index + 1 + " / " + tutorialSpritesList[languageIndex].sprites.Length;
        });

        webSiteButton.onClick.AddListener(OnWebSiteButtonClick);
    }
}
