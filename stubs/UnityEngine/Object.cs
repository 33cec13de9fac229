// A plain stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int lastId;
        private readonly int id = ++lastId;
        internal bool destroyed;
        public string name;

        public int GetInstanceID()
        {
            return id;
        }

        internal virtual bool isGone
        {
            get { return destroyed; }
        }

        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.isGone;
        }

        /// <summary>
        /// Copies a game object with its components' field values and its children, at the scene root.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here; passing a component throws, unlike Unity,
            // which copies its object and returns the matching component. Every instance field
            // below Component is copied as is, whereas Unity copies serialized fields and repoints
            // references inside the copied hierarchy.
            GameObject copy = clone((GameObject)(Object)original);
            copy.name = original.name + "(Clone)";
            return (T)(Object)copy;
        }

        private static GameObject clone(GameObject original)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.SetActive(original.activeSelf);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component component in original.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component added = copy.addComponent((Component)Activator.CreateInstance(component.GetType()));
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(added, field.GetValue(component));
                    }
                }
            }
            foreach (Transform child in original.transform)
            {
                clone(child.gameObject).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // A component passed here throws, unlike Unity, which removes just that component.
            Player.destroying.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        /// <summary>
        /// Any string is accepted, unlike Unity, which throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, whereas Unity gives objects made this way a plain
            // Transform.
            transform = addComponent(new RectTransform());
            Player.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        internal T addComponent<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return addComponent(new T());
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// The object itself first, then its children depth-first in sibling order, inactive ones included.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            // Unity's form without arguments skips inactive objects.
            List<T> found = new List<T>();
            collect(found);
            return found.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        private void collect<T>(List<T> found)
        {
            found.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                child.gameObject.collect(found);
            }
        }

        public static GameObject Find(string name)
        {
            return Player.objects.Find(obj => obj.activeInHierarchy && obj.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Player.objects.Find(obj => obj.activeInHierarchy && obj.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal override bool isGone
        {
            get { return gameObject.destroyed; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine to its first yield now; the frame loop steps it after each Update.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Player.startCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Enumerates its children in sibling order; the world position is the parent's plus the local one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // Parent rotation and scale are ignored, unlike Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
        }

        public void SetAsLastSibling()
        {
            parentTransform.children.Remove(this);
            parentTransform.children.Add(this);
        }

        public int GetSiblingIndex()
        {
            return parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
