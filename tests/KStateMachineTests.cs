/*
 * Unit tests of KStateMachine with no scene. A Recorder state writes each enter, update and exit
 * into the owner list given to the machine, so each test compares the order of calls with that
 * log.
 */
using System.Collections.Generic;
using Xunit;

public class KStateMachineTests
{
    private class Recorder : KStateMachine<List<string>>.StateBase
    {
        private readonly string name;

        public Recorder(string name) { this.name = name; }

        public override void OnEnter() => Owner.Add("enter " + name);
        public override void OnUpdate() => Owner.Add("update " + name);
        public override void OnExit() => Owner.Add("exit " + name);
    }

    [Fact]
    public void ChangeStateExitsTheOldStateBeforeEnteringTheNewOne()
    {
        var log = new List<string>();
        var machine = new KStateMachine<List<string>>(log);
        var appearance = new Recorder("appearance");
        var standing = new Recorder("standing");
        machine.Add(MascotState.Appearance, appearance);
        machine.Add(MascotState.Standing, standing);

        machine.ChangeState(MascotState.Appearance);
        machine.Update();
        machine.ChangeState(MascotState.Standing);

        // ChangeState runs the old state's OnExit before the new state's OnEnter, and Update runs
        // only the current state's OnUpdate.
        Assert.Equal(new[] { "enter appearance", "update appearance", "exit appearance", "enter standing" }, log);
        Assert.Same(standing, machine.currentState);
        Assert.Equal(MascotState.Standing, machine.currentEnum);
    }

    [Fact]
    public void AnUnknownKeyExitsTheStateButKeepsItCurrent()
    {
        var log = new List<string>();
        var machine = new KStateMachine<List<string>>(log);
        var appearance = new Recorder("appearance");
        machine.Add(MascotState.Appearance, appearance);
        machine.ChangeState(MascotState.Appearance);

        // Pinched was never added. The current state's OnExit still runs, but no OnEnter follows,
        // and currentState and currentEnum keep Appearance.
        machine.ChangeState(MascotState.Pinched);

        Assert.Equal(new[] { "enter appearance", "exit appearance" }, log);
        Assert.Same(appearance, machine.currentState);
        Assert.Equal(MascotState.Appearance, machine.currentEnum);
    }

    [Fact]
    public void ADuplicateKeyThrowsBeforeTheStateIsBound()
    {
        var machine = new KStateMachine<List<string>>(new List<string>());
        machine.Add(MascotState.Appearance, new Recorder("a"));
        var second = new Recorder("b");

        Assert.Throws<System.ArgumentException>(() => machine.Add(MascotState.Appearance, second));
        // Because second.StateMachine stays null, Add must throw on the duplicate key before it
        // binds the state to the machine.
        Assert.Null(second.StateMachine);
    }
}
