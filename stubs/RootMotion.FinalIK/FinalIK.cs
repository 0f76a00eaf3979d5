// Stand-in for the IK library (RootMotion.FinalIK): the components keep their solver's target and
// weight; no bone is moved.
using UnityEngine;

namespace RootMotion.FinalIK
{
    public class IKSolver
    {
        public Transform target;
        public float IKPositionWeight;
    }

    public class LookAtIK : MonoBehaviour
    {
        public IKSolver solver = new IKSolver();
    }

    public class ArmIK : MonoBehaviour
    {
        public IKSolver solver = new IKSolver();
    }

    public class LookAtController : MonoBehaviour
    {
        public Transform target;
    }
}
