/*
 * Tests for the tutorial pager. The constructor builds the scene, runs one frame and finds the
 * tutorial. The properties read its sprite table, shown image and page text by reflection, and
 * Click invokes a button's onClick listeners directly.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : SceneTest
{
    private TutorialManager tutorial;

    private TutorialSprites[] Sprites => Field<TutorialSprites[]>(tutorial, "tutorialSpritesList");
    private Sprite Shown => Field<Image>(tutorial, "mainImage").sprite;
    private string Index => Field<TextMeshProUGUI>(tutorial, "indexTextMesh").text;
    private void Click(string button) => Field<Button>(tutorial, button).onClick.Invoke();

    public TutorialTests()
    {
        Startup.BuildScene();
        Frames(1);
        tutorial = Find<TutorialManager>("/Tutorial");
    }

    [Fact]
    public void NextPreviousAndAClickOnTheImagePageAndWrap()
    {
        var english = Sprites[(int)LanguageType.English].sprites;
        Assert.Equal("1 / 3", Index);

        // There are three pages. The left button steps forward, 1 to 2 to 3, and wraps from 3 to
        // 1; the right button steps back, from 1 to 3.
        Click("leftButton");
        Click("leftButton");
        Assert.Equal("3 / 3", Index);
        Click("leftButton");
        Assert.Equal("1 / 3", Index);
        Assert.Same(english[0], Shown);

        Click("rightButton");
        Assert.Equal("3 / 3", Index);
        Assert.Same(english[2], Shown);

        // A click on the image steps forward like the left button, wrapping from 3 to 1.
        tutorial.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData(null));
        Assert.Equal("1 / 3", Index);
        Assert.Same(english[0], Shown);
    }

    [Fact]
    public void ALanguageChangeShowsTheNewLanguagesSpriteAtTheSameIndexWhilePagingKeepsTheFirst()
    {
        Click("leftButton");

        // The language switch shows the Japanese sprite of page 2, yet the next page turn shows an
        // English sprite again.
        LocalSettingUtility.LoadLanguageDocs(SystemLanguage.Japanese);
        Assert.Same(Sprites[(int)LanguageType.Japanese].sprites[1], Shown);
        Assert.Equal("2 / 3", Index);

        Click("leftButton");
        Assert.Same(Sprites[(int)LanguageType.English].sprites[2], Shown);
    }

    [Fact]
    public void TheWebsiteButtonOpensTheSite()
    {
        Click("webSiteButton");

        Assert.Contains(logs, l => l.StartsWith("Log: OpenURL: https://"));
    }
}
