/*
 * Serializable record of an animation name and time with an isArmIK flag.
 */
using System;

[Serializable]
public class AnimData
{
	public string animName;
	public float time;
	public bool isArmIK;
}
