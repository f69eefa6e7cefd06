// Stand-in for the Unity engine: objects, components and the object tree (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>Copies a prefab or an object into the scene, naming the copy "name(Clone)".</summary>
        public static Object Instantiate(Object original)
        {
            // This stub accepts only GameObjects, while Unity can also clone components.
            // Components are created afresh, so their field values are not copied as they are in
            // Unity.
            return ((GameObject)original).Clone(null, original.name + "(Clone)");
        }

        // There is one scene here and nothing unloads it.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static void DestroyImmediate(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                // Unity destroys the object, and later null checks on it are true; here it only
                // leaves the scene and stays non-null.
                go.transform.parent = null;
                Engine.roots.Remove(go);
            }
            else
            {
                Component component = (Component)obj;
                component.gameObject.components.Remove(component);
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public Transform transform { get; private set; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity also sends OnEnable and OnDisable.
            activeSelf = value;
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>The first active object of the scene with that name.</summary>
        public static GameObject Find(string name)
        {
            // A name containing '/' is matched literally here, while Unity reads it as a path.
            return Engine.All().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        /// <summary>Calls the method of that name, private ones included, on every script of the object:
        /// the way Android's UnitySendMessage and NGUI's OnClick reach scripts.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo m = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null)
                {
                    received = true;
                    Engine.Invoke(m, component, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal GameObject Clone(Transform parent, string cloneName)
        {
            GameObject copy = new GameObject(cloneName);
            copy.activeSelf = activeSelf;
            copy.layer = layer;
            if (parent != null)
            {
                copy.transform.parent = parent;
            }
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.AddComponent(component.GetType());
            }
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                child.Clone(copy.transform, child.name);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; }
        public Vector3 localScale { get; set; }

        public Vector3 position
        {
            // Only positions are added; Unity also applies the parent's rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        public Transform parent
        {
            get { return _parent; }
            // Assigning a parent here keeps localPosition, so the world position moves; Unity
            // keeps the world position.
            set
            {
                if (_parent != null)
                {
                    _parent.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(gameObject);
                }
                _parent = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Engine.roots.Add(gameObject);
                }
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>The descendant at a path of child names such as "uiroot(Clone)/viewtree", or null.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string childName in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == childName);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Unity returns a Coroutine and stops it along with its behaviour; here it keeps
            // running in Engine's list.
            Engine.StartCoroutine(routine);
        }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 center { get; set; }
        public Vector2 size { get; set; }
    }
}
