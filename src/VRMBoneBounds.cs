/*
 * Holds a shared static bone array; Start and Update are empty.
 */
using UnityEngine;
using UniVRM10;

public class VRMBoneBounds : MonoBehaviour
{
    public static HumanBodyBones[] bones;

    private void Start() { }
    private void Update() { }
}
