// Stand-in for the Unity engine (not the real engine): Object and GameObject, with the members the
// scripts call, the engine's null rule for destroyed objects, and the lifecycle calls they trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // A destroyed Object compares equal to null and is false as a bool.
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object o)
        {
            return o is Object other ? this == other : o == null && !Alive(this);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            Host.building++;
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.building--;
            Host.Refresh(copy, true);
            return copy;
        }

        // Carried out at the end of the frame.
        public static void Destroy(Object o)
        {
            if (!ReferenceEquals(o, null)) Host.toDestroy.Add(o);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        // Live objects only, in the order they were made.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            // Only components are searched, so FindObjectsOfType<GameObject>() always gives an
            // empty array here, while Unity returns the active GameObjects.
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t) found.Add(t);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Host.objects.Add(this);
            Host.building++;
            foreach (Type t in types) AddComponent(t);
            Host.building--;
            Host.Refresh(this, false);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        // Live only while it and all its parents are active.
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this, true);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.go = this;
            if (c is Transform tr)
            {
                // A RectTransform takes the place of the plain Transform.
                tr.position = transform.position;
                tr.rotation = transform.rotation;
                tr.SetParent(transform.parent);
                foreach (Transform child in transform.children.ToArray()) child.SetParent(tr);
                transform.SetParent(null);
                components.Remove(transform);
                transform = tr;
            }
            components.Add(c);
            Host.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components)
            {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }

        // Live objects only.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
            {
                // Names are compared whole, so a path such as Parent/Child finds no nested object
                // here, while Unity's Find follows the slashes down the hierarchy.
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        // The host delivers physics and input through this (OnTriggerEnter, OnMouseDown...).
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                // A message that no script has a method for is dropped silently here. Unity's
                // SendMessage requires a receiver by default and logs an error when there is none.
                if (c is MonoBehaviour) Host.Call(c, methodName, value);
            }
        }

        // A copy with its components' field values and its children, not yet live.
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = c.Clone();
                cc.go = copy;
                copy.components.Add(cc);
            }
            if (transform is RectTransform rect)
            {
                copy.AddComponent<RectTransform>().anchoredPosition = rect.anchoredPosition;
            }
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.SetParent(parent);
            foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform);
            return copy;
        }
    }
}
