/*
 * Checks the localization tables loaded with the scene: which language is chosen, what GetString
 * returns for known and unknown keys, and how keyed texts in the scene are replaced.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using Xunit;

public class LocalizationTests : SceneTest
{
    [Fact]
    public void TablesLoadAndKeyedTextsAreReplacedInTheChosenLanguage()
    {
        Startup.BuildScene();
        Frames(1);

        Assert.Equal(Language.EN, CalrinexLocalization.language);
        Assert.Equal("Desktop Mascot", Find<TextMeshProUGUI>("/Title").text);
        // The English greeting shows a real line break here, while GetString below returns the
        // backslash and the n as two characters.
        Assert.Equal("Hello!\nNice to meet you.", Find<TextMesh>("/Greeting").text);

        CalrinexLocalization.SetLanguage(Language.JA);
        Assert.Equal("アラーム", CalrinexLocalization.GetString("Alarm"));
        Assert.Equal("こんにちは！\\nよろしくね。", CalrinexLocalization.GetString("Hello"));
        // In Japanese, Title still gives Desktop Mascot, matching the placeholder line that
        // LocalizationTest logs.
        Assert.Equal("Desktop Mascot", CalrinexLocalization.GetString("Title"));
    }

    [Theory]
    [InlineData("en-US", Language.EN)]
    [InlineData("fr-FR", Language.JA)]
    public void TheSystemLanguagePicksTheLanguageAndAnUnknownOneGivesJapanese(string culture, Language expected)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        // The opposite language is set first, so the assert proves the build chose it from
        // CurrentUICulture: en-US gives EN, and fr-FR, which is not known, gives JA.
        CalrinexLocalization.SetLanguage(expected == Language.EN ? Language.JA : Language.EN);

        Startup.BuildScene();
        Frames(1);

        Assert.Equal(expected, CalrinexLocalization.language);
    }

    [Fact]
    public void UnknownKeysGiveTheKeyAndTextsWithoutBracesStay()
    {
        var texts = new[] { "{ Missing }", "Title", "{Title" };
        var meshes = new TextMeshPro[texts.Length];
        Startup.BuildScene();
        for (int i = 0; i < texts.Length; i++)
        {
            meshes[i] = new GameObject("Text" + i).AddComponent<TextMeshPro>();
            meshes[i].text = texts[i];
            meshes[i].gameObject.AddComponent<CalrinexLocalizationTextMeshPro>();
        }
        // "{ Missing }" is a key in braces with no entry, so it gives the trimmed key Missing.
        // Title without braces and {Title without its closing brace are left as they are.
        Frames(1);

        Assert.Equal("Missing", meshes[0].text);
        Assert.Equal("Title", meshes[1].text);
        Assert.Equal("{Title", meshes[2].text);
    }

    [Fact]
    public void ALanguageWithoutATableColumnGivesTheKey()
    {
        var english = ScriptableObject.CreateInstance<CalrinexLocalizationTable>();
        english.words = new[] { new CalrinexLocalizationKeyValues("Title", new[] { "Desktop Mascot" }) };
        var localization = new GameObject("Localization").AddComponent<CalrinexLocalization>();
        // tableAssets is private, so the one-column English table is put in by reflection. JA then
        // has no column and gives the key.
        typeof(CalrinexLocalization).GetField("tableAssets", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(localization, new[] { english });
        Frames(1);

        CalrinexLocalization.SetLanguage(Language.JA);
        Assert.Equal("Title", CalrinexLocalization.GetString("Title"));
        CalrinexLocalization.SetLanguage(Language.EN);
        Assert.Equal("Desktop Mascot", CalrinexLocalization.GetString("Title"));
    }

    [Fact]
    public void LocalizationTestLogsItsThreeLines()
    {
        Startup.BuildScene();
        new GameObject("LocalizationTest").AddComponent<LocalizationTest>();
        Frames(1);

        Assert.Contains("Log: 'Title' of English is 'Desktop Mascot'. (Successfully translated)", logs);
        Assert.Contains("Log: 'Title2' of  English is 'Title2'. (You'll see an exception)", logs);
        Assert.Contains("Log: 'Title' of  Japanese is 'Desktop Mascot'. (Placeholder value)", logs);
    }
}
