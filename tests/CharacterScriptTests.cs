/*
 * Runs UnityChan scripts on bare GameObjects and checks what they write to the Animator, to the
 * spring bones or to the log, as keys are set through Input and frames pass.
 */
using System.Linq;
using UnityChan;
using UnityEngine;
using Xunit;

public class CharacterScriptTests : SceneTest
{
    [Fact]
    public void IdleKeysSetIdleUntilTheStateChangesAndF1TogglesTheHelpBox()
    {
        var changer = new GameObject("UnityChan").AddComponent<IdleChanger>();
        var animator = changer.GetComponent<Animator>();
        Frames(1);

        Input.SetKey("idle_2", true);
        Frames(2);
        Assert.Equal(2, animator.GetInteger("idle"));

        Input.SetKey("idle_5", true);
        Frames(1);
        Assert.Equal(5, animator.GetInteger("idle"));

        // Once the animator plays Idle_5, the next frame sets idle back to -1.
        animator.Play("Idle_5");
        Frames(1);
        Assert.Equal(-1, animator.GetInteger("idle"));

        Input.SetKey(KeyCode.F1, true);
        Frames(1);
        Assert.True(changer.showInstWindow);
        // F1 toggles the help box on a press. It must be released for a frame before a second
        // press turns the box off.
        Input.SetKey(KeyCode.F1, false);
        Frames(1);
        Input.SetKey(KeyCode.F1, true);
        Frames(1);
        Assert.False(changer.showInstWindow);
    }

    [Fact]
    public void RandomModeWaitsAnIntervalThenPicksIdleZeroToThreeUnderTheThresholdAndFiveOverIt()
    {
        var changer = new GameObject("UnityChan").AddComponent<IdleChanger>();
        changer._random = true;
        // At 1/60 s a frame, six frames make 0.1 s, under the 0.11 s interval, so idle is still
        // -1. Twelve frames make 0.2 s, past the interval.
        changer._interval = 0.11f;
        changer._threshold = 1;
        var animator = changer.GetComponent<Animator>();
        animator.SetInteger("idle", -1);

        Frames(6);
        Assert.Equal(-1, animator.GetInteger("idle"));
        Frames(6);
        Assert.InRange(animator.GetInteger("idle"), 0, 3);

        // A threshold of -1 makes the next pick 5.
        changer._threshold = -1;
        Frames(8);
        Assert.Equal(5, animator.GetInteger("idle"));
    }

    [Fact]
    public void WReleasedTogglesTheWindAndTheBonesDragForceFollowsFWind()
    {
        var wind = new GameObject("UnityChan").AddComponent<RandomWind>();
        var animator = wind.gameObject.AddComponent<Animator>();
        var bones = new[] { "Hair_L", "Hair_R" }.Select(name => new GameObject(name).AddComponent<SpringBone>()).ToArray();
        foreach (var bone in bones)
        {
            bone.transform.SetParent(wind.transform, false);
            bone.dragForce = 0.5f;
        }
        animator.SetFloat("f_wind", 0.3f);

        Input.SetKey("w", true);
        Frames(1);
        // While the wind is off, each bone's dragForce is set to 0, replacing the 0.5 above.
        // Releasing W turns the wind on, and the bones then copy f_wind each frame.
        Assert.All(bones, b => Assert.Equal(0, b.dragForce));

        Input.SetKey("w", false);
        Frames(1);
        Assert.All(bones, b => Assert.Equal(0.3f, b.dragForce));
        animator.SetFloat("f_wind", 0.6f);
        Frames(1);
        Assert.All(bones, b => Assert.Equal(0.6f, b.dragForce));

        Input.SetKey("w", true);
        Frames(1);
        Input.SetKey("w", false);
        Frames(1);
        Assert.All(bones, b => Assert.Equal(0, b.dragForce));
    }

    [Fact]
    public void TestLoadABLoadsItsBundleAndReachesTheEmptyBundleOnStartAndOnR()
    {
        // The load on start and the load on R both reach an empty bundle, and each logs this
        // exception once.
        const string empty = "Exception: System.ArgumentException: The Object you want to instantiate is null.";
        new GameObject("TestLoadAB").AddComponent<TestLoadAB>();
        Frames(1);
        Assert.Contains("Log: " + Application.streamingAssetsPath + "/character.ab", logs);
        Assert.Single(logs, l => l.StartsWith(empty));

        Input.SetKey(KeyCode.R, true);
        Frames(1);
        Assert.Equal(2, logs.Count(l => l.StartsWith(empty)));
    }
}
