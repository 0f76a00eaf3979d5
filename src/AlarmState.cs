/*
 * An alarm state for MainManager's state machine, adding nothing to StateBase.
 */
using System;

[Serializable]
public class AlarmState : KStateMachine<MainManager>.StateBase
{
}
