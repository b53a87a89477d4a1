// Stand-in for Unity's player loop: the host registers scenes, runs frames and clears the world.
// Awake, Start, Update, coroutines and scene loads follow Unity's order; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
        internal static Scene activeScene;
        internal static int pendingScene = -1;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, Scene> scenes = new Dictionary<int, Scene>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static double time;
        static int frameCount;
        static bool building;

        // The builder makes a scene's objects and sets their fields, as a scene file would.
        public static void AddScene(int buildIndex, string name, Action builder)
        {
            scenes[buildIndex] = new Scene { name = name, buildIndex = buildIndex };
            builders[buildIndex] = builder;
        }

        internal static int SceneIndex(string name)
        {
            foreach (Scene s in scenes.Values)
                if (s.name == name) return s.buildIndex;
            return -1;
        }

        public static void ReleaseKey(KeyCode key) { released.Add(key); }

        // Destroys every object not kept, builds the scene, then wakes it.
        public static void Load(int buildIndex)
        {
            foreach (GameObject g in objects.ToArray())
                if (!g.destroyed && (object)g.transform.parent == null && !g.kept) Kill(g);
            activeScene = scenes[buildIndex];
            int first = objects.Count;
            building = true;
            builders[buildIndex]();
            building = false;
            foreach (GameObject g in objects.GetRange(first, objects.Count - first))
                if ((object)g.transform.parent == null) Wake(g);
            Flush();
        }

        // Objects destroyed during a frame or a scene's Awake are gone before the next Start.
        static void Flush()
        {
            foreach (Object o in pendingDestroy.ToArray()) Kill(o);
            pendingDestroy.Clear();
        }

        public static void Run(float seconds)
        {
            // Frames are a fixed 1/60 second here, so "wait 0.5" runs 30 of them; Unity's frame
            // time varies.
            for (int i = 0; i < Math.Round(seconds * 60); i++) Frame(1f / 60);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            time += deltaTime;
            Time.deltaTime = deltaTime;

            List<MonoBehaviour> live = new List<MonoBehaviour>();
            foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
                if (((MonoBehaviour)o).awoken) live.Add((MonoBehaviour)o);
            foreach (MonoBehaviour m in live)
                if (!m.started && m && m.gameObject.activeInHierarchy) { m.started = true; Call(m, "Start"); }
            foreach (MonoBehaviour m in live)
                if (m.started && m && m.gameObject.activeInHierarchy) Call(m, "Update");

            routines.RemoveAll(r => !r.owner || !r.owner.gameObject.activeInHierarchy);
            foreach (Routine r in routines.FindAll(r => r.frame < frameCount && time >= r.resumeAt - 1e-4))
            {
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy) Advance(r);
            }
            DG.Tweening.DOTween.Step(deltaTime);
            released.Clear();

            Flush();
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                Load(index);
            }
        }

        // Clears the whole world so that the next run starts afresh.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Kill(g);
            pendingDestroy.Clear();
            pendingScene = -1;
            routines.Clear();
            released.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            PlayerPrefs.values.Clear();
            Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
            Application.systemLanguage = SystemLanguage.English;
            Screen.orientation = ScreenOrientation.Portrait;
            time = 0;
        }

        internal static void Advance(Routine r)
        {
            if (!r.body.MoveNext()) return;
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds, a nested coroutine included, waits one frame
            // here. Unity waits for a nested coroutine to finish.
            r.resumeAt = time + (wait == null ? 0 : wait.seconds);
            r.frame = frameCount;
            routines.Add(r);
        }

        // Awakes each component of an object, and of its children, once it is active.
        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour m && !m.awoken && !g.destroyed)
                {
                    m.awoken = true;
                    // No OnEnable follows Awake here, unlike Unity.
                    Call(m, "Awake");
                }
            foreach (Transform child in g.transform.children.ToArray()) Wake(child.gameObject);
        }

        // Calls a method by name, private or not, as Unity finds its messages.
        internal static object Call(object target, string name)
        {
            string key = target.GetType().FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            return method?.Invoke(target, null);
        }

        internal static void Kill(Object o)
        {
            if (o.destroyed) return;
            // Destroyed components get no OnDisable or OnDestroy call here, unlike Unity.
            o.destroyed = true;
            if (!(o is GameObject g)) return;
            foreach (Transform child in g.transform.children.ToArray()) Kill(child.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            g.transform.parent?.children.Remove(g.transform);
            objects.Remove(g);
        }

        // Copies a whole hierarchy with its components, as Unity's serialization does: public fields
        // are copied, lists and arrays anew, and references into the hierarchy point at the copies.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CloneTree(original, null, map);
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            copy.name = original.name + "(Clone)";
            building = wasBuilding;
            Wake(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(g.name, g.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.tag = g.tag;
            copy.active = g.active;
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localScale = g.transform.localScale;
            if (g.transform is RectTransform rect) ((RectTransform)copy.transform).sizeDelta = rect.sizeDelta;
            if (parent != null) copy.transform.parent = parent;
            map[g] = copy;
            map[g.transform] = copy.transform;
            foreach (Component c in g.components)
                if (!(c is Transform)) map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in g.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object mapped)) return mapped;
            if (value is Array array && array.Rank == 1)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }
    }
}
