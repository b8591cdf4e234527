// Stand-in for Unity's built-in components that the scripts use: renderers and their assets,
// colliders, the character controller, the camera, the navigation mesh and the UI. Nothing is drawn:
// the ground is the plane y = 0, and the host prints what is shown.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Mesh : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class MeshRenderer : Component
    {
        public Material material;
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Collider : Component { }

    /// <summary>Move adds the motion; it stops on the ground at y = 0 and is grounded there.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var position = transform.position + motion;
            isGrounded = position.y <= 0;
            if (isGrounded) position.y = 0;
            transform.position = position;
        }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    /// <summary>A perspective camera; Camera.main is the first active one.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;

        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>x and y run from 0 to 1 across the view; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = local.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector3(0.5f + 0.5f * local.x / (height * aspect), 0.5f + 0.5f * local.y / height, local.z);
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>The walkable ground is the whole plane y = 0.</summary>
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    /// <summary>Walks straight to its destination on the ground at its speed, each frame.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;

        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; private set; }
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, target) : 0;

        public Vector3 destination
        {
            get => target;
            set
            {
                target = new Vector3(value.x, 0, value.z);
                hasPath = true;
            }
        }

        internal override void Tick()
        {
            if (!hasPath) return;
            var toTarget = target - transform.position;
            float step = speed * Time.deltaTime;
            if (toTarget.magnitude <= step)
            {
                transform.position = target;
                velocity = Vector3.zero;
                hasPath = false;
                return;
            }
            velocity = toTarget.normalized * speed;
            transform.position += velocity * Time.deltaTime;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>Runtime listeners only; they are not serialized, so a clone starts with none.</summary>
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public bool preserveAspect;
    }
}
