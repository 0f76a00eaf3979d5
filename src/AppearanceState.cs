/*
 * An appearance state for MainManager's state machine, adding nothing to StateBase.
 */
using System;

[Serializable]
public class AppearanceState : KStateMachine<MainManager>.StateBase
{
}
