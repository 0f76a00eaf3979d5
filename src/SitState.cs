/*
 * A serializable KStateMachine state over MainManager with enter, update and exit hooks, an
 * Inspector-set loopTime, a private timer and a GetRandomAnimData method.
 */
using System;
using DG.Tweening;
using UnityEngine;
using VRM;
using VRM10;

[Serializable]
public class SitState : KStateMachine<MainManager>.StateBase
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
