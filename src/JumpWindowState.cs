/*
 * A window-jump state for MainManager's state machine, adding nothing to StateBase.
 */
using System;

[Serializable]
public class JumpWindowState : KStateMachine<MainManager>.StateBase
{
}
