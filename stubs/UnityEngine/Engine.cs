// Stand-in for the Unity player loop: scenes, the script messages, coroutines and the frame.
// The host registers scene builders and runs frames through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class SceneData
        {
            public Scene Scene;
            public List<GameObject> Roots = new List<GameObject>();
            public bool Live;
        }

        private class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Until;
            public int Frame;
        }

        private static readonly Dictionary<int, Tuple<string, Action>> _builders = new Dictionary<int, Tuple<string, Action>>();
        private static readonly List<SceneData> _loaded = new List<SceneData>();
        private static readonly SceneData _dontDestroy = new SceneData { Scene = new Scene("DontDestroyOnLoad"), Live = true };
        private static readonly List<int> _pending = new List<int>();
        private static readonly List<GameObject> _toDestroy = new List<GameObject>();
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static SceneData _building;
        private static AsyncOperation _async;
        private static int _asyncScene;

        /// <summary>
        /// Set by Application.Quit; the host ends its loop.
        /// </summary>
        public static bool QuitRequested;

        #region Host

        /// <summary>
        /// Registers the builder of a scene, as the editor's build settings list it.
        /// </summary>
        public static void RegisterScene(int buildIndex, string name, Action build)
        {
            _builders[buildIndex] = Tuple.Create(name, build);
        }

        /// <summary>
        /// Takes an object out of every scene: a prefab, copied into the scene by Instantiate.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            Detach(prefab);
            prefab._scene = null;
        }

        /// <summary>
        /// Runs one frame: pending loads, Start, FixedUpdate, Update, coroutines, LateUpdate,
        /// destruction.
        /// </summary>
        public static void Frame()
        {
            if (_async != null)
            {
                // Progress climbs by a fixed 0.3 a frame, capped at 0.9, and the scene loads on a
                // later frame once it has reached 0.9, however large the scene is; in Unity
                // progress follows the real loading work.
                if (_async.progress >= 0.9f)
                {
                    AsyncOperation done = _async;
                    _async = null;
                    Load(_asyncScene);
                    done.progress = 1f;
                }
                else
                {
                    _async.progress = Math.Min(0.9f, _async.progress + 0.3f);
                }
            }
            while (_pending.Count > 0)
            {
                int index = _pending[0];
                _pending.RemoveAt(0);
                Load(index);
            }

            foreach (Behaviour b in Live())
            {
                if (!b._started && b._onEnabled)
                {
                    b._started = true;
                    Send(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, just before Update; Unity runs it on a
            // fixed timestep, so one frame may see it zero, one or several times.
            Send("FixedUpdate");
            Send("Update");
            RunRoutines();
            Send("LateUpdate");

            foreach (GameObject g in _toDestroy.ToList())
            {
                Unload(g);
            }
            _toDestroy.Clear();
            Time.time += Time.deltaTime;
            Time.frameCount++;
        }

        /// <summary>
        /// Unloads every scene and clears pending work, as a fresh start of the player.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in _loaded.Concat(new[] { _dontDestroy }).SelectMany(s => s.Roots).ToList())
            {
                Unload(g);
            }
            _loaded.Clear();
            _pending.Clear();
            _routines.Clear();
            _toDestroy.Clear();
            _async = null;
            QuitRequested = false;
            Time.timeScale = 1f;
            Time.time = 0f;
        }

        #endregion

        #region Scenes

        internal static void QueueLoad(int buildIndex)
        {
            _pending.Add(buildIndex);
        }

        internal static int IndexOf(string sceneName)
        {
            // A name that matches no registered scene, or matches two, throws from Single; Unity
            // instead logs an error for a scene name that is missing from the build settings and
            // loads nothing.
            return _builders.Single(b => b.Value.Item1 == sceneName).Key;
        }

        internal static AsyncOperation LoadAsync(int buildIndex)
        {
            _asyncScene = buildIndex;
            _async = new AsyncOperation();
            return _async;
        }

        /// <summary>
        /// Loads a scene in place of the loaded ones, but for what DontDestroyOnLoad keeps.
        /// </summary>
        private static void Load(int buildIndex)
        {
            foreach (GameObject g in _loaded.SelectMany(s => s.Roots).ToList())
            {
                Unload(g);
            }
            _loaded.Clear();

            SceneData scene = new SceneData { Scene = new Scene(_builders[buildIndex].Item1) };
            _loaded.Add(scene);
            _building = scene;
            try
            {
                _builders[buildIndex].Item2();
            }
            finally
            {
                _building = null;
            }
            scene.Live = true;
            foreach (GameObject root in scene.Roots.ToList())
            {
                Refresh(root);
            }
            SceneManager.RaiseSceneLoaded(scene.Scene, LoadSceneMode.Single);
        }

        internal static void AddRoot(GameObject g)
        {
            SceneData scene = g._scene ?? _building ?? _loaded.LastOrDefault();
            g._scene = scene;
            if (scene != null)
            {
                scene.Roots.Add(g);
            }
        }

        internal static void Detach(GameObject g)
        {
            Transform t = g.transform;
            if (t._parent != null)
            {
                t._parent._children.Remove(t);
                t._parent = null;
            }
            else if (g._scene != null)
            {
                g._scene.Roots.Remove(g);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? ((Component)target).gameObject;
            // A child object is cut from its parent here and kept as a root of its own; Unity
            // applies DontDestroyOnLoad only to root objects and logs a warning for a child.
            Detach(g);
            g._scene = _dontDestroy;
            _dontDestroy.Roots.Add(g);
        }

        private static SceneData SceneOf(GameObject g)
        {
            Transform t = g.transform;
            while (t._parent != null)
            {
                t = t._parent;
            }
            return t.gameObject._scene;
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform child in g.transform._children.ToList())
            {
                foreach (GameObject d in Tree(child.gameObject))
                {
                    yield return d;
                }
            }
        }

        private static IEnumerable<GameObject> Active()
        {
            return _loaded.Where(s => s.Live).Concat(new[] { _dontDestroy }).SelectMany(s => s.Roots.ToList())
                .SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        internal static IEnumerable<T> Find<T>()
        {
            return Active().SelectMany(g => g._components.OfType<T>()).ToList();
        }

        #endregion

        #region Objects

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            foreach (Component c in map.Values.OfType<Component>())
            {
                Relink(c, map);
            }

            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.localPosition = position.Value;
                copy.transform.localRotation = rotation.Value;
            }
            copy._scene = null;
            AddRoot(copy);
            Refresh(copy);
            return (T)map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = (GameObject)source.CloneShallow();
            g._components = new List<Component>();
            map[source] = g;
            foreach (Component c in source._components)
            {
                Component k = (Component)c.CloneShallow();
                k.OnCloned();
                k.gameObject = g;
                if (c is Transform)
                {
                    g.AttachTransform((Transform)k);
                }
                else
                {
                    g._components.Add(k);
                }
                map[c] = k;
            }
            if (parent != null)
            {
                g.transform._parent = parent;
                parent._children.Add(g.transform);
            }
            foreach (Transform child in source.transform._children)
            {
                Copy(child.gameObject, g.transform, map);
            }
            return g;
        }

        /// <summary>
        /// Points references inside the copy into the copy, and gives it its own events.
        /// </summary>
        private static void Relink(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped))
                    {
                        f.SetValue(c, mapped);
                    }
                    else if (value is Object[] && f.FieldType.GetElementType() != null)
                    {
                        Array items = ((Array)value).Clone() as Array;
                        for (int i = 0; i < items.Length; i++)
                        {
                            Object item = (Object)items.GetValue(i);
                            if (item != null && map.TryGetValue(item, out mapped))
                            {
                                items.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(c, items);
                    }
                    else if (value is Events.UnityEventBase)
                    {
                        f.SetValue(c, Activator.CreateInstance(value.GetType()));
                    }
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            // A component passed here queues its whole GameObject, so the object and all its
            // children are unloaded at the end of the frame; Unity's Destroy on a component
            // removes only that component.
            _toDestroy.Add(obj as GameObject ?? ((Component)obj).gameObject);
        }

        private static void Unload(GameObject g)
        {
            if (g._destroyed)
            {
                return;
            }
            List<GameObject> tree = Tree(g).ToList();
            foreach (Behaviour b in tree.SelectMany(o => o._components.OfType<Behaviour>()))
            {
                if (b._onEnabled)
                {
                    b._onEnabled = false;
                    Send(b, "OnDisable");
                }
            }
            foreach (Behaviour b in tree.SelectMany(o => o._components.OfType<Behaviour>()))
            {
                if (b._awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            Detach(g);
            foreach (GameObject o in tree)
            {
                o._destroyed = true;
                o._components.ForEach(c => c._destroyed = true);
            }
            _routines.RemoveAll(r => r.Owner._destroyed);
        }

        #endregion

        #region Messages

        /// <summary>
        /// Sends Awake and OnEnable to what has become active, OnDisable to what has not, in a
        /// scene that is loaded.
        /// </summary>
        internal static void Refresh(GameObject root)
        {
            SceneData scene = SceneOf(root);
            if (scene == null || !scene.Live)
            {
                return;
            }
            foreach (GameObject g in Tree(root).ToList())
            {
                foreach (Behaviour b in g._components.OfType<Behaviour>().ToList())
                {
                    if (g.activeInHierarchy && !b._awoken)
                    {
                        b._awoken = true;
                        Send(b, "Awake");
                    }
                    if (g.activeInHierarchy && b.enabled && !b._onEnabled)
                    {
                        b._onEnabled = true;
                        Send(b, "OnEnable");
                    }
                    else if (!(g.activeInHierarchy && b.enabled) && b._onEnabled)
                    {
                        b._onEnabled = false;
                        Send(b, "OnDisable");
                    }
                }
                if (!g.activeInHierarchy)
                {
                    _routines.RemoveAll(r => r.Owner.gameObject == g);
                }
            }
        }

        private static List<Behaviour> Live()
        {
            return Active().SelectMany(g => g._components.OfType<Behaviour>()).ToList();
        }

        private static void Send(string message)
        {
            foreach (Behaviour b in Live())
            {
                if (b._started && b._onEnabled && !b._destroyed)
                {
                    Send(b, message);
                }
            }
        }

        private static void Send(Behaviour b, string message)
        {
            string key = b.GetType().FullName + "." + message;
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (Type t = b.GetType(); method == null && t != typeof(Behaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                _methods[key] = method;
            }
            if (method != null)
            {
                try
                {
                    method.Invoke(b, null);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body };
            Step(routine);
            // The Coroutine handed back holds no link to the routine, unlike Unity's, which a
            // caller can yield on or pass to StopCoroutine.
            return new Coroutine();
        }

        private static void Step(Routine routine)
        {
            bool running;
            try
            {
                running = routine.Body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                running = false;
            }
            if (running)
            {
                WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
                // Only WaitForSeconds delays a routine; any other yielded value, such as a nested
                // IEnumerator, a Coroutine or an AsyncOperation, resumes it on the next frame,
                // where Unity would wait until that yielded work finishes.
                routine.Until = wait == null ? 0f : Time.time + wait.Seconds;
                routine.Frame = Time.frameCount;
                if (!_routines.Contains(routine))
                {
                    _routines.Add(routine);
                }
            }
            else
            {
                _routines.Remove(routine);
            }
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in _routines.ToList())
            {
                if (_routines.Contains(routine) && routine.Frame != Time.frameCount && Time.time >= routine.Until)
                {
                    Step(routine);
                }
            }
        }

        #endregion
    }
}
