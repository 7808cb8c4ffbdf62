// Stand-in for the EVP vehicle asset's camera rig: the fields the scripts set, kept for the host to read.
// It does not move a camera.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public class SmoothFollowSettings
        {
            public float height = 3;
        }

        public Transform target;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();
    }
}
