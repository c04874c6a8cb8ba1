// Stand-in for the Unity engine (not the real engine): the components the scripts use, with plain
// values in place of physics, rendering and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, wasEnabled;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        internal Component Clone()
        {
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = c.wasEnabled = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                on = value;
                Host.Refresh(go, false);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        // Calls the method by name after seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending { target = this, method = methodName, time = time });
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTr;

        /// <summary>
        /// A plain field: moving a parent does not move its children, unlike Unity, where a child's
        /// world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // Parents' rotations are not combined here, so local and world angles are the same.
        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

        public Transform parent
        {
            get { return parentTr; }
            set { SetParent(value); }
        }

        public void SetParent(Transform p)
        {
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            Host.Refresh(go, true);
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform FindChild(string n)
        {
            foreach (Transform c in children)
            {
                if (c.gameObject.name == n) return c;
            }
            return null;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }

        public void LookAt(Transform target)
        {
            LookAt(target.position);
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
    }

    public class Collider : Component { }

    public class Camera : Behaviour { }

    public class MeshRenderer : Component { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            // Only sets the flag, which then stays true, and plays nothing; in Unity isPlaying is
            // read-only and turns false when the clip ends.
            isPlaying = true;
        }
    }

    public class Sprite : Object { }

    public class Collision
    {
        /// <summary>
        /// A public field the caller fills, unlike Unity, where Collision.gameObject is read-only
        /// and set by the physics engine.
        /// </summary>
        public GameObject gameObject;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class SerializeField : Attribute { }
}
