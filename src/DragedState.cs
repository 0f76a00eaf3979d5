using System;

[Serializable]
public class DragedState : KStateMachine<MainManager>.StateBase
{
	/// <summary>
	/// Time since the drag began; the hide button resets it.
	/// </summary>
	public static float dragTime;
}
