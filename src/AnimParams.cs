/*
 * Asset holding an array of named window sizes, one animation clip and a list of Animator state
 * names.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObject/AnimParams")]
public class AnimParams : ScriptableObject
{
    public AnimationParam[] datas;

    public AnimationClip animClip;

    /// <summary>
    /// Animator state names to cross-fade to.
    /// </summary>
    public string[] animator;
}

[Serializable]
public class AnimationParam
{
    public string name;
    public float windowWidth;
    public float windowHeight;
}
