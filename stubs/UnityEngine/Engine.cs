// Stand-in for the Unity engine's player loop: the host registers each scene's build function,
// then runs frames. Lifecycle messages are sent by name, whatever their access, as the engine does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static string pendingScene;
        internal static string activeScene;
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static List<Object> doomed = new List<Object>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Takes an object out of the scene, to serve as a prefab: it gets no messages and Find does not see it.
        public static GameObject Prefab(GameObject gameObject)
        {
            roots.Remove(gameObject);
            return gameObject;
        }

        // One frame: pending Starts, the host's input messages, FixedUpdate, a physics step, Update,
        // then the objects given to Destroy go and a scene given to LoadScene is loaded.
        public static void Frame(Action input = null)
        {
            RunStarts();
            input?.Invoke();
            RunStarts();
            // FixedUpdate and one physics step run exactly once per frame in this stub. In Unity,
            // the fixed-timestep loop may run them zero or several times in a frame, depending on
            // elapsed time.
            Broadcast("FixedUpdate");
            Physics2D.Simulate();
            RunStarts();
            Broadcast("Update");
            foreach (var obj in doomed.ToArray()) Kill(obj);
            doomed.Clear();
            Input.EndFrame();
            if (pendingScene != null) LoadPending();
        }

        internal static IEnumerable<GameObject> ActiveObjects()
            => roots.ToArray().SelectMany(root => root.transform.Walk()).Select(t => t.gameObject).Where(go => go.activeInHierarchy);

        static List<MonoBehaviour> Running() => ActiveObjects()
            .SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken && !mb.destroyed).ToList();

        static void RunStarts()
        {
            List<MonoBehaviour> pending;
            while ((pending = Running().Where(mb => !mb.started).ToList()).Count > 0)
            {
                foreach (var mb in pending)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (var mb in Running())
            {
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message, null);
            }
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            if (!scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            foreach (var root in roots.ToArray()) Kill(root);
            roots = new List<GameObject>();
            Physics2D.touching.Clear();
            activeScene = name;
            building = true;
            build();
            building = false;
            foreach (var root in roots.ToArray()) Wake(root);
        }

        // Awake for every component of the object and its children that is active and not yet woken.
        internal static void Wake(GameObject gameObject)
        {
            var top = gameObject.transform;
            while (top.parent != null) top = top.parent;
            if (building || !roots.Contains(top.gameObject)) return;
            foreach (var t in gameObject.transform.Walk())
            {
                foreach (var component in t.gameObject.components.ToArray())
                {
                    if (component.awoken || !t.gameObject.activeInHierarchy) continue;
                    component.awoken = true;
                    if (component is MonoBehaviour) Call(component, "Awake", null);
                }
            }
        }

        internal static void Destroy(Object obj) => doomed.Add(obj);

        static void Kill(Object obj)
        {
            if (obj is Component component)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)obj;
            if (gameObject.transform.parent != null) gameObject.transform.parent.children.Remove(gameObject.transform);
            roots.Remove(gameObject);
            foreach (var t in gameObject.transform.Walk())
            {
                t.gameObject.destroyed = true;
                t.gameObject.components.ForEach(c => c.destroyed = true);
            }
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(source, map);
            // Fields that point inside the original point to the copy's own parts.
            foreach (var component in map.Values.OfType<Component>())
            {
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped)) field.SetValue(component, mapped);
                    }
                }
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)component.ShallowCopy();
                clone.gameObject = copy;
                clone.awoken = clone.started = false;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        // Sends a message to every MonoBehaviour of the object; true when one of them has the method.
        internal static bool Send(GameObject gameObject, string message, object value)
        {
            bool received = false;
            foreach (var mb in gameObject.components.OfType<MonoBehaviour>().ToArray()) received |= Call(mb, message, value);
            return received;
        }

        // Calls the named method with or without the value, as it takes it; an exception is logged
        // and the frame goes on.
        internal static bool Call(Component component, string message, object value)
        {
            var key = (component.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
                }
                methods[key] = method;
            }
            if (method == null) return false;
            var parameters = method.GetParameters();
            if (parameters.Length == 1 && value is string text && parameters[0].ParameterType != typeof(string))
            {
                // A string argument is converted to a non-string parameter type with the invariant
                // culture, so "2.5" can reach a float parameter. Unity's SendMessage does no such
                // conversion.
                value = Convert.ChangeType(text, parameters[0].ParameterType, CultureInfo.InvariantCulture);
            }
            try
            {
                method.Invoke(component, parameters.Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                var error = e.InnerException;
                Debug.LogError(error.GetType().Name + ": " + error.Message + " " + error.StackTrace?.Split('\n')[0].Trim());
            }
            return true;
        }
    }
}
