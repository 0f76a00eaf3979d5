// Stand-in for the cloth library (MagicaCloth2): components with their fields; nothing is simulated.
using UnityEngine;

namespace MagicaCloth2
{
    public class MagicaCloth : MonoBehaviour { }

    public class MagicaWindZone : MonoBehaviour
    {
        public enum Mode { GlobalDirection, SphereDirection }

        public Mode mode;
        public Vector3 size;
        public float main;
    }
}
