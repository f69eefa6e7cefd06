// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here. It holds the members
// that the project calls, written from their callers, and what a host (stubs/Player, the tests)
// needs to drive them: RunFrame, the scene's objects, GUI and Gizmos output, and the quit request.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const string PrefabMark = "#prefab";
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Set by Application.Quit(); the host stops running frames.</summary>
        public static bool quitRequested;

        /// <summary>Empties the scene, for a host that starts again in the same process.</summary>
        public static void Reset()
        {
            roots.Clear();
            coroutines.Clear();
            quitRequested = false;
        }

        /// <summary>One frame: Start once, then Update, OnGUI and OnDrawGizmos on enabled behaviours of
        /// active objects, then one step of each running coroutine.</summary>
        public static void RunFrame()
        {
            GUI.drawn.Clear();
            Gizmos.drawn.Clear();
            List<MonoBehaviour> live = All().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live.Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (string message in new[] { "Update", "OnGUI", "OnDrawGizmos" })
            {
                foreach (MonoBehaviour b in live.Where(b => b.enabled))
                {
                    Call(b, message);
                }
            }
            foreach (IEnumerator routine in coroutines.ToArray())
            {
                if (!Step(routine))
                {
                    coroutines.Remove(routine);
                }
            }
            GUI.clicked = null;
        }

        internal static IEnumerable<GameObject> All()
        {
            Stack<Transform> open = new Stack<Transform>(roots.Select(go => go.transform).Reverse());
            while (open.Count > 0)
            {
                Transform t = open.Pop();
                yield return t.gameObject;
                for (int i = t.childCount - 1; i >= 0; i--)
                {
                    open.Push(t.GetChild(i));
                }
            }
        }

        private static void Call(Component target, string method)
        {
            MethodInfo m = target.GetType().GetMethod(method, AnyInstance, null, Type.EmptyTypes, null);
            if (m != null)
            {
                Invoke(m, target, null);
            }
        }

        internal static void Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        internal static void StartCoroutine(IEnumerator routine)
        {
            if (Step(routine))
            {
                coroutines.Add(routine);
            }
        }

        // Whatever the coroutine yields (a WWW, a number, null), it goes on in the next frame.
        private static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }
        }

        /// <summary>A prefab: a first line "#prefab", then one line an object: its path from the root,
        /// then the full names of the components on it. The template stays out of the scene.</summary>
        internal static GameObject LoadPrefab(string text)
        {
            GameObject root = null;
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
            {
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                int slash = parts[0].LastIndexOf('/');
                GameObject go = new GameObject(parts[0].Substring(slash + 1));
                if (root == null)
                {
                    root = go;
                }
                else
                {
                    string parentPath = parts[0].Substring(0, slash);
                    int first = parentPath.IndexOf('/');
                    go.transform.parent = first < 0 ? root.transform : root.transform.Find(parentPath.Substring(first + 1));
                }
                foreach (string typeName in parts.Skip(1))
                {
                    go.AddComponent(FindType(typeName));
                }
            }
            roots.Remove(root);
            return root;
        }

        private static Type FindType(string fullName)
        {
            Assembly[] loaded = AppDomain.CurrentDomain.GetAssemblies();
            IEnumerable<Assembly> referenced = loaded.SelectMany(a => a.GetReferencedAssemblies())
                .Select(name => { try { return Assembly.Load(name); } catch (IOException) { return null; } });
            Type type = loaded.Concat(referenced).Where(a => a != null).Select(a => a.GetType(fullName)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new TypeLoadException("No component type " + fullName);
            }
            return type;
        }
    }
}
