/*
 * A serializable KStateMachine state over MainManager with enter and update hooks. It tracks
 * progress through the None, Hiding and Hidden values and holds two animation-name strings.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class SideHideState : KStateMachine<MainManager>.StateBase
{
	private enum HideState
	{
		None = 0,
		Hiding = 1,
		Hidden = 2,
	}
	private HideState hideState;
	private string notHideAnimName;
	private string hideAnimName;

	public override void OnEnter()
	{
	}

	public override void OnUpdate()
	{
	}
}
