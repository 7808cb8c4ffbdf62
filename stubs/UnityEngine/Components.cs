// Stand-in for the Unity components that the scripts use. Each keeps the state that the scripts set, for
// the host to read; there is no physics solver, renderer, audio or navigation mesh.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class WheelCollider : Collider
    {
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    /// <summary>Rotation and moves act on the transform at once; velocity is kept, not integrated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
        public void MovePosition(Vector3 position) => transform.position = position;
    }

    /// <summary>The host delivers it with SendMessage("OnCollisionEnter", new Collision(other)).</summary>
    public class Collision
    {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        public Collision(GameObject other) { gameObject = other; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

    /// <summary>No navigation mesh: each frame the agent moves its object straight toward the destination at speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool isStopped;
        public bool pathPending => false;
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
        public Vector3? destination { get; private set; }
        public float remainingDistance => destination == null ? Mathf.Infinity : Vector3.Distance(transform.position, destination.Value);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (isStopped || destination == null) return;
            float left = remainingDistance, step = speed * Time.deltaTime;
            transform.position = step >= left ? destination.Value
                : transform.position + (destination.Value - transform.position) * (step / left);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
