/*
 * A serializable KStateMachine state over MainManager with enter, update and exit hooks, an
 * Inspector-set loopTime, a private timer and a GetRandomAnimData method.
 */
using System;
using UnityEngine;
using DG.Tweening;
using VRM10;
using VRM;

[Serializable]
public class StandState : KStateMachine<MainManager>.StateBase
{
	public float loopTime;
	private float timer;

	public override void OnEnter()
	{
	}

	public override void OnUpdate()
	{
	}

	public override void OnExit()
	{
	}

	public AnimData GetRandomAnimData()
	{
		return default;
	}
}
