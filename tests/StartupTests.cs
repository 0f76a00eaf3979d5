/*
 * Startup tests that build the whole scene, step frames and then inspect components through
 * reflection. They cover the model load and window size after startup, the window-size slider's
 * direct effects, and the F1 menu key, which depends on where the pointer is.
 */
using System.IO;
using Kirurobo;
using Newtonsoft.Json.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StartupTests : SceneTest
{
    [Fact]
    public void StartLoadsTheModelSizesTheWindowAndSavesTheUIScaleOnRelease()
    {
        Startup.BuildScene();
        // Sixty frames let the startup sequence load the model and reach the appearance state.
        Frames(60);

        var main = Find<MainManager>("/Main Camera");
        Assert.Equal("mascot", main.vrmRoot.transform.GetChild(0).name);
        Assert.Same(main.vrmRoot.GetComponent<Animator>(), main.vrmAnimator);
        Assert.IsType<AppearanceState>(Field<KStateMachine<MainManager>>(main, "stateMachine").currentState);
        Assert.Equal(new Vector2(500, 500), UniWindowController.current.windowSize);
        AssertNoException();

        Field<Slider>(main, "uiScaleSlider").value = 2;
        // Releasing the slider, not changing its value, writes the options file. The file holds
        // hpScale from the slider and the desktop size beside it.
        Field<SliderPointerUpTrigger>(main, "uiScaleSliderTrigger").OnPointerUp(new PointerEventData(null));

        var saved = JObject.Parse(File.ReadAllText(main.menuManager.saveOptionPath));
        Assert.Equal(2f, (float)saved["hpScale"]);
        Assert.Equal(1920, (int)saved["desktopWidth"]);
        Assert.Equal(1080, (int)saved["desktopHeight"]);
    }

    [Fact]
    public void TheWindowSizeSliderResizesTheWindow()
    {
        Startup.BuildScene();
        Frames(2);
        var main = Find<MainManager>("/Main Camera");

        Field<Slider>(main, "windowSizeSlider").value = 600;

        Assert.Equal(new Vector2(600, 600), UniWindowController.current.windowSize);
        Assert.Equal("600", Field<TextMeshProUGUI>(main, "windowSizeTextMesh").text);
        Assert.Equal(600, main.menuManager.saveData.sizeValue);
    }

    [Fact]
    public void F1OpensTheMenuOnlyWithThePointerOverTheMascot()
    {
        Startup.BuildScene();
        Frames(2);
        var menu = Find<MenuManager>("/Menu");
        Assert.False(menu.IsOpen);

        // At this point the pointer is away from the mascot, so F1 leaves the menu shut.
        Input.SetMousePosition(new Vector3(100, 900, 0));
        Input.SetKey(KeyCode.F1, true);
        Frames(1);
        Assert.False(menu.IsOpen);

        // The key is released and the pointer moved, with a frame between, so the next frame sees
        // F1 pressed anew over the mascot.
        Input.SetKey(KeyCode.F1, false);
        Input.SetMousePosition(new Vector3(960, 300, 0));
        Frames(1);
        Input.SetKey(KeyCode.F1, true);
        Frames(1);
        Assert.True(menu.IsOpen);
        Assert.True(GameObject.Find("/Menu/MenuRect").activeSelf);
    }
}
