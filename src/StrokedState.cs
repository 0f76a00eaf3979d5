/*
 * A serializable state for KStateMachine over MainManager, holding one AnimData across its enter,
 * update and exit hooks.
 */
using System;
using DG.Tweening;
using UnityEngine;
using VRM10;

[Serializable]
public class StrokedState : KStateMachine<MainManager>.StateBase
{
	private AnimData animData;

	public override void OnEnter()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnExit()
	{
	}
}
