/*
 * Holds an Inspector-assigned Vrm10Instance reference; Start and Update are empty.
 */
using UnityEngine;
using UniVRM10;

public class VRMWindManager : MonoBehaviour
{
    [SerializeField]
    private Vrm10Instance vrm10Instance;

    private void Start() { }
    private void Update() { }
}
