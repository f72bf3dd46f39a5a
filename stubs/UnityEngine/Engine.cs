// Stand-in for the Unity engine's player loop: the scene's objects, Awake and Start, the frame
// (FixedUpdate, physics, mouse messages, Update, animators, coroutines, cameras, destroys),
// Instantiate and Destroy. The host drives it with BeginScene, EndScene and Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int buildingAssets;
        static bool buildingScene;
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// Every exception a script threw, in order; each is also printed.
        /// </summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        /// <summary>
        /// Empties the scene and the clock; prefabs are kept.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            pendingAwake.Clear();
            exceptions.Clear();
            Physics.contacts.Clear();
            Input.reset();
            Time.time = 0;
            Time.frameCount = 0;
        }

        /// <summary>
        /// Until EndScene, Awake waits so that the whole scene is there first.
        /// </summary>
        public static void BeginScene() { buildingScene = true; }

        public static void EndScene()
        {
            buildingScene = false;
            List<MonoBehaviour> waiting = new List<MonoBehaviour>(pendingAwake);
            pendingAwake.Clear();
            foreach (MonoBehaviour m in waiting) awake(m);
        }

        /// <summary>
        /// Objects made inside build are prefabs: outside the scene, never awake, found only by
        /// Resources.Load.
        /// </summary>
        public static GameObject Prefab(string path, Func<GameObject> build)
        {
            buildingAssets++;
            try { GameObject g = build(); Resources.prefabs[path.ToLowerInvariant()] = g; return g; }
            finally { buildingAssets--; }
        }

        public static IEnumerable<GameObject> Objects()
        {
            return objects.FindAll(g => !g.destroyed && g.activeInHierarchy);
        }

        internal static void register(GameObject g)
        {
            if (!g.asset) objects.Add(g);
        }

        internal static void componentAdded(Component c)
        {
            if (c.gameObject.asset) return;
            components.Add(c);
            if (c is MonoBehaviour m && c.gameObject.activeInHierarchy)
            {
                if (buildingScene) pendingAwake.Add(m);
                else awake(m);
            }
        }

        static void awake(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed || !m.gameObject.activeInHierarchy) return;
            m.awoken = true;
            // Only Awake is sent here; OnEnable never follows it, unlike Unity, which calls
            // OnEnable right after Awake for an enabled script.
            send(m, "Awake");
        }

        internal static void awakeHierarchy(GameObject g)
        {
            if (g.asset || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour m && !m.awoken)
                {
                    if (buildingScene) { if (!pendingAwake.Contains(m)) pendingAwake.Add(m); }
                    else awake(m);
                }
            }
            foreach (Transform t in g.transform.children.ToArray()) awakeHierarchy(t.gameObject);
        }

        static MethodInfo find(Type type, string name, int argc)
        {
            string key = type.FullName + "." + name + "/" + argc;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length == argc) { found = mi; break; }
                }
                if (found != null) break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Calls a message by name, whatever its access; an exception is printed and kept, and
        /// the frame goes on.
        /// </summary>
        internal static void send(Component c, string name, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo mi = find(c.GetType(), name, args.Length);
            if (mi == null) return;
            try
            {
                object r = mi.Invoke(c, args);
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException ex)
            {
                exceptions.Add(ex.InnerException);
                Console.WriteLine(ex.InnerException);
            }
        }

        internal static void sendToObject(GameObject g, string name, params object[] args)
        {
            foreach (Component c in g.components.ToArray()) send(c, name, args);
        }

        static bool live(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy;
        }

        static void runStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (Component c in components.ToArray())
                {
                    if (c is MonoBehaviour m && !m.started && m.awoken && live(m))
                    {
                        m.started = true;
                        any = true;
                        send(m, "Start");
                    }
                }
            }
        }

        static void sendToAll(string name)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && m.started && live(m)) send(m, name);
            }
        }

        /// <summary>
        /// Runs one frame of 1/60 s.
        /// </summary>
        public static void Step()
        {
            // FixedUpdate runs exactly once per Step here, while Unity runs it zero or more times
            // a frame on its own fixed timestep; LateUpdate and OnGUI are never sent.
            Input.beginFrame();
            Time.frameCount++;
            Time.time += Time.deltaTime;
            runStarts();
            sendToAll("FixedUpdate");
            Physics.step();
            Input.sendMouseMessages();
            sendToAll("Update");
            foreach (Component c in components.ToArray())
            {
                if (c is Animator a && !a.destroyed && a.gameObject.activeInHierarchy) a.tick(Time.deltaTime);
            }
            runCoroutines();
            renderCameras();
            destroyPending();
        }

        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++) Step();
        }

        static void runCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && Time.time >= c.resumeAt) advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void advance(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; return; }
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
            }
            catch (Exception ex)
            {
                c.done = true;
                exceptions.Add(ex);
                Console.WriteLine(ex);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a Coroutine, resumes on the
            // next frame here: at time t with 1/60 s frames, resumeAt is t + 1/120, and the next
            // Step's t + 1/60 passes it. Unity instead waits for a yielded Coroutine to finish.
            c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime / 2);
        }

        static void renderCameras()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Camera cam && cam.enabled && !cam.destroyed && cam.gameObject.activeInHierarchy)
                {
                    sendToObject(cam.gameObject, "OnPreCull");
                    sendToObject(cam.gameObject, "OnPreRender");
                    // The textures are a fresh 16 by 9 pair on each call here, unlike Unity, where
                    // source and destination follow the camera's target.
                    sendToObject(cam.gameObject, "OnRenderImage", new RenderTexture(16, 9, 0), new RenderTexture(16, 9, 0));
                }
            }
        }

        static void destroyPending()
        {
            List<Object> list = new List<Object>(pendingDestroy);
            pendingDestroy.Clear();
            foreach (Object o in list) destroyNow(o);
        }

        internal static void destroyNow(Object o)
        {
            // No OnDisable or OnDestroy is sent to the destroyed scripts here, unlike Unity, which
            // calls OnDestroy on each script whose object had been active.
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.transform.children.ToArray()) destroyNow(t.gameObject);
                foreach (Component c in g.components) c.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
                components.RemoveAll(c => c.gameObject == (object)g);
            }
            else if (o is Component c)
            {
                c.gameObject.components.Remove(c);
                components.Remove(c);
            }
            o.destroyed = true;
        }

        /// <summary>
        /// Copies a whole hierarchy as Unity does: the root is named "X(Clone)", engine components
        /// are copied whole, scripts keep what Unity serializes, and references into the copied
        /// hierarchy point at the copy. Awake runs at once, Start before the first Update.
        /// </summary>
        internal static T instantiate<T>(T original) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<(Component from, Component to)> copies = new List<(Component, Component)>();
            GameObject root = copyObject(source, null, map, copies);
            root.name = source.name + "(Clone)";
            Transform st = source.transform;
            root.transform.localPosition = st.position;
            root.transform.localRotation = st.rotation;
            root.transform.localScale = st.lossyScale;
            foreach ((Component from, Component to) in copies)
            {
                if (from is MonoBehaviour) copySerializedFields(from, to, map);
                else remapFields(to, map);
            }
            foreach ((Component from, Component to) in copies) componentAdded(to);
            awakeHierarchy(root);
            return (T)map[original];
        }

        static GameObject copyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> copies)
        {
            GameObject copy = new GameObject(source.name);
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.active = source.activeSelf;
            map[source] = copy;
            Transform t = copy.transform;
            map[source.transform] = t;
            t.attach(parent);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType()) : c.cloneFor(copy);
                n.gameObject = copy;
                if (n is MonoBehaviour nm) { nm.awoken = false; nm.started = false; nm.enabled = ((Behaviour)c).enabled; }
                copy.components.Add(n);
                map[c] = n;
                copies.Add((c, n));
            }
            foreach (Transform child in source.transform.children) copyObject(child.gameObject, t, map, copies);
            return copy;
        }

        static bool serializable(Type t)
        {
            if (t.IsPrimitive || t == typeof(string) || t.IsEnum || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return t.Namespace == "UnityEngine";
            if (t.IsArray) return serializable(t.GetElementType());
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && serializable(t.GetGenericArguments()[0]);
        }

        static object remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array r = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(remap(a.GetValue(i), map), i);
                return r;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                IList r = (IList)Activator.CreateInstance(value.GetType());
                foreach (object e in l) r.Add(remap(e, map));
                return r;
            }
            return value;
        }

        static void copySerializedFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public field marked NonSerialized is still copied here, and a field of a
                    // script's own Serializable class or struct is not, unlike Unity; fields left
                    // out keep what the new instance's initializers set.
                    if (f.IsInitOnly || !serializable(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(to, remap(f.GetValue(from), map));
                }
            }
        }

        static void remapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && f.GetValue(c) is Object) f.SetValue(c, remap(f.GetValue(c), map));
                }
            }
        }
    }
}
