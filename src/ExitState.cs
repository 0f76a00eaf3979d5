/*
 * An exit state for MainManager's state machine, adding nothing to StateBase.
 */
using System;

[Serializable]
public class ExitState : KStateMachine<MainManager>.StateBase
{
}
