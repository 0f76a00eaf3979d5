/*
 * Builds the scene, moves the mouse and presses button 0 through Input, and checks the window's
 * click-through flag and the mascot's state and animation.
 */
using Kirurobo;
using UnityEngine;
using Xunit;

public class MascotTests : SceneTest
{
    [Fact]
    public void TheWindowTakesClicksOverTheMascotOrItsEdgeAndAClickThereMovesToTheClickedState()
    {
        Startup.BuildScene();
        Frames(2);
        var window = UniWindowController.current;
        var mascot = Find<MascotController>("/Mascot");

        // Over the mascot at (960, 300) and near its edge at (1070, 300), the window takes clicks.
        // At (100, 900), off the mascot, clicks pass through.
        Input.SetMousePosition(new Vector3(960, 300, 0));
        Frames(1);
        Assert.False(window.isClickThrough);

        Input.SetMousePosition(new Vector3(100, 900, 0));
        Frames(1);
        Assert.True(window.isClickThrough);

        Input.SetMousePosition(new Vector3(1070, 300, 0));
        Frames(1);
        Assert.False(window.isClickThrough);

        Input.SetMouseButton(0, true);
        Frames(1);
        Assert.Equal(MascotState.StandingClicked, Field<MascotState>(mascot, "mascotState"));
        Assert.Equal(Animator.StringToHash("Standing"), mascot.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).nameHash);
        // After the click the state is StandingClicked while the animator still plays Standing,
        // and clicks pass through again.
        Assert.True(window.isClickThrough);
    }

    [Fact]
    public void AClickOffTheMascotKeepsItStanding()
    {
        Startup.BuildScene();
        Frames(2);
        var mascot = Find<MascotController>("/Mascot");

        Input.SetMousePosition(new Vector3(100, 900, 0));
        Input.SetMouseButton(0, true);
        Frames(1);

        Assert.Equal(MascotState.Standing, Field<MascotState>(mascot, "mascotState"));
    }
}
