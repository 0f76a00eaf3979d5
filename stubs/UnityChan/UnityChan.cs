// Stand-in for the character package's scripts that src/UnityChan lacks (UnityChan.SpringBone,
// UnityChan.CameraController): fields only; no bone or camera is moved.
using UnityEngine;

namespace UnityChan
{
    public class SpringBone : MonoBehaviour
    {
        public float dragForce;
    }

    public class CameraController : MonoBehaviour { }
}
