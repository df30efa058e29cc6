// Stand-in for the Unity engine (UnityEngine): the engine's internal state and frame loop (lifecycle, messages, coroutines, invokes, destruction, cloning).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> pendingDestroys = new List<DestroyEntry>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static long stepCount;
        internal static double time;

        const double TimeEpsilon = 1e-5;

        sealed class InvokeEntry
        {
            public MonoBehaviour target;
            public string methodName;
            public double due;
            public float repeatRate;
            public long addedStep;
        }

        sealed class DestroyEntry
        {
            public Object target;
            public double due;
        }

        // ---- Frame loop ----

        internal static void Step(float dt)
        {
            stepCount++;
            Input.BeginStep();
            Time.deltaTime = dt * Time.timeScale;
            // Time.smoothDeltaTime is only a copy of the scaled delta here, whereas Unity smooths
            // it over recent frames.
            Time.smoothDeltaTime = Time.deltaTime;
            time += Time.deltaTime;
            Time.time = (float)time;

            Physics.Simulate(Time.deltaTime);
            RunStartAndUpdate();
            Animator.AdvanceAll(Time.deltaTime);
            RunCoroutines();
            RunInvokes();
            RunDestroys();
            SceneManagement.SceneManager.RunPendingLoad();
            Input.EndStep();
        }

        static void RunStartAndUpdate()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (Component c in components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    behaviours.Add(mb);
                }
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    CallMessage(mb, "Start");
                }
            }
            // This pass sends only Start and Update, whereas Unity also sends LateUpdate to every
            // enabled behaviour once all Updates have run.
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    CallMessage(mb, "Update");
                }
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in new List<GameObject>(gameObjects))
            {
                if (!go.destroyed && (object)go.transform.parentValue == null)
                {
                    DestroyNow(go);
                }
            }
            gameObjects.Clear();
            components.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroys.Clear();
            stepCount = 0;
            time = 0;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.smoothDeltaTime = 0f;
            Time.timeScale = 1f;
            Physics.Reset();
            Random.Reset();
        }

        // ---- Components and activation ----

        internal static void Attach(GameObject go, Component c)
        {
            c.owner = go;
            go.components.Add(c);
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if ((object)mb != null && go.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake");
            }
            if (!mb.destroyed && mb.enabledValue && !mb.enableCalled && mb.owner.activeInHierarchy)
            {
                mb.enableCalled = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb, bool stopCoroutines)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                CallMessage(mb, "OnDisable");
            }
            if (stopCoroutines)
            {
                StopCoroutines(mb);
            }
        }

        // Applies OnEnable / OnDisable (and first Awake) below go after its active state in the hierarchy changed.
        internal static void RefreshActive(GameObject go)
        {
            bool active = go.activeInHierarchy;
            if (active != go.activeCached)
            {
                go.activeCached = active;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb == null || mb.destroyed || go.activeInHierarchy != active)
                    {
                        continue;
                    }
                    if (active)
                    {
                        Wake(mb);
                    }
                    else
                    {
                        Sleep(mb, true);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                RefreshActive(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if ((object)mb == null || mb.destroyed || (object)mb.owner == null || !mb.owner.activeInHierarchy)
            {
                return;
            }
            if (mb.enabledValue)
            {
                Wake(mb);
            }
            else
            {
                Sleep(mb, false);
            }
        }

        // ---- Messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            (Type, string, int) key = (type, name, argCount);
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            methodCache[key] = found;
            return found;
        }

        static object Call(MonoBehaviour target, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(target, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    target.StartCoroutine(routine);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
                throw;
            }
        }

        // Engine-driven callback: an exception is logged and the frame goes on, as in the engine.
        internal static bool CallMessage(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                Call(target, m, args);
            }
            catch (Exception e)
            {
                LogException(e);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            string where = string.Empty;
            if (e.StackTrace != null)
            {
                string[] lines = e.StackTrace.Split('\n');
                where = " " + lines[0].Trim();
            }
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message + where);
            Console.Error.WriteLine(e.ToString());
        }

        /// <summary>
        /// When no component has the method, nothing is reported. Unity's default RequireReceiver
        /// option logs an error in that case.
        /// </summary>
        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if ((object)mb == null || mb.destroyed)
                {
                    continue;
                }
                MethodInfo m = hasValue ? FindMethod(mb.GetType(), methodName, 1) : null;
                if (m != null)
                {
                    Call(mb, m, new object[] { value });
                    continue;
                }
                m = FindMethod(mb.GetType(), methodName, 0);
                if (m != null)
                {
                    Call(mb, m, new object[0]);
                }
            }
        }

        // ---- Coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                return null;
            }
            if ((object)owner.owner != null && (owner.destroyed || !owner.owner.activeInHierarchy))
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.owner = owner;
            co.routine = routine;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if (ReferenceEquals(co.owner, owner))
                {
                    co.done = true;
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        internal static void StopCoroutine(Coroutine co)
        {
            if (co == null)
            {
                return;
            }
            co.done = true;
            // A coroutine waiting on a nested one stops that one too.
            StopCoroutine(co.waitFor as Coroutine);
            coroutines.Remove(co);
        }

        static bool Ready(Coroutine co)
        {
            object w = co.waitFor;
            if (w is WaitForSeconds)
            {
                return stepCount > co.waitStep && time + TimeEpsilon >= co.waitUntil;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            // Any other yielded value, including WaitForEndOfFrame and WaitForFixedUpdate, resumes
            // on the next step. Unity resumes WaitForEndOfFrame at the end of the same frame.
            return stepCount > co.waitStep;
        }

        static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                LogException(e);
                more = false;
            }
            if (!more || co.done)
            {
                co.done = true;
                return;
            }
            object current = co.routine.Current;
            co.waitStep = stepCount;
            IEnumerator nested = current as IEnumerator;
            if (nested != null)
            {
                Coroutine child = new Coroutine();
                child.owner = co.owner;
                child.routine = nested;
                coroutines.Add(child);
                co.waitFor = child;
                Advance(child);
                return;
            }
            WaitForSeconds wait = current as WaitForSeconds;
            if (wait != null)
            {
                co.waitUntil = time + wait.seconds;
            }
            co.waitFor = current;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && Ready(co))
                {
                    Advance(co);
                }
            }
            coroutines.RemoveAll(co => co.done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour target, string methodName, float delay, float repeatRate)
        {
            InvokeEntry entry = new InvokeEntry();
            entry.target = target;
            entry.methodName = methodName;
            entry.due = time + delay;
            entry.repeatRate = repeatRate;
            entry.addedStep = stepCount;
            invokes.Add(entry);
        }

        internal static void CancelInvoke(MonoBehaviour target, string methodName)
        {
            invokes.RemoveAll(e => ReferenceEquals(e.target, target) && (methodName == null || e.methodName == methodName));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry entry in invokes.ToArray())
            {
                if (!invokes.Contains(entry) || stepCount <= entry.addedStep || time + TimeEpsilon < entry.due)
                {
                    continue;
                }
                if (entry.target.destroyed)
                {
                    invokes.Remove(entry);
                    continue;
                }
                if (entry.repeatRate > 0f)
                {
                    entry.due += entry.repeatRate;
                }
                else
                {
                    invokes.Remove(entry);
                }
                if (!CallMessage(entry.target, entry.methodName))
                {
                    Debug.LogError("Trying to Invoke method: " + entry.target.GetType().Name + "." + entry.methodName + " couldn't be called.");
                }
            }
        }

        // ---- Destruction ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            DestroyEntry entry = new DestroyEntry();
            entry.target = obj;
            entry.due = time + delay;
            pendingDestroys.Add(entry);
        }

        static void RunDestroys()
        {
            foreach (DestroyEntry entry in pendingDestroys.ToArray())
            {
                if (time + TimeEpsilon >= entry.due)
                {
                    pendingDestroys.Remove(entry);
                    if (!entry.target.destroyed)
                    {
                        DestroyNow(entry.target);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if ((object)go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Transform))
                    {
                        DestroyNow(c);
                    }
                }
                go.transform.destroyed = true;
                components.Remove(go.transform);
                go.destroyed = true;
                Transform parent = go.transform.parentValue;
                if ((object)parent != null)
                {
                    parent.children.Remove(go.transform);
                }
                gameObjects.Remove(go);
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                if (component is Transform)
                {
                    return;
                }
                MonoBehaviour mb = component as MonoBehaviour;
                if ((object)mb != null)
                {
                    Sleep(mb, true);
                    if (mb.awoken)
                    {
                        CallMessage(mb, "OnDestroy");
                    }
                    CancelInvoke(mb, null);
                }
                component.destroyed = true;
                if ((object)component.owner != null)
                {
                    component.owner.components.Remove(component);
                }
                components.Remove(component);
                return;
            }
            obj.destroyed = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject sourceRoot = original as GameObject;
            Component sourceComponent = original as Component;
            if ((object)sourceComponent != null)
            {
                sourceRoot = sourceComponent.owner;
            }
            if ((object)sourceRoot == null)
            {
                // Unity can also instantiate other objects such as ScriptableObject assets. This
                // stub throws for anything that is neither a GameObject nor a Component.
                throw new ArgumentException("The stand-in instantiates game objects and components only.");
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> copies = new List<Component>();
            GameObject root = CopyTree(sourceRoot, null, map, copies);
            root.name = sourceRoot.name + "(Clone)";
            root.transform.position = position ?? sourceRoot.transform.position;
            root.transform.rotation = rotation ?? sourceRoot.transform.rotation;
            foreach (Component copy in copies)
            {
                Remap(copy, map);
            }
            foreach (Component copy in copies)
            {
                MonoBehaviour mb = copy as MonoBehaviour;
                if ((object)mb != null && !mb.destroyed && mb.owner.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            GameObject go = new GameObject(source.name);
            go.tag = source.tag;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.parentValue = parent;
            if ((object)parent != null)
            {
                parent.children.Add(go.transform);
            }
            go.transform.CopyLocal(source.transform);
            go.activeCached = go.activeInHierarchy;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                // MemberwiseClone copies every field, including private and NonSerialized ones,
                // and leaves nested plain objects shared with the source. Unity's Instantiate
                // copies only serialized fields and gives nested serializable class instances
                // their own copies.
                Component copy = (Component)MemberwiseCopy(c);
                copy.owner = go;
                copy.OnCloned();
                go.components.Add(copy);
                components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map, copies);
            }
            return go;
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object MemberwiseCopy(object source)
        {
            Object copy = (Object)memberwiseClone.Invoke(source, null);
            copy.instanceId = Object.NewInstanceId();
            return copy;
        }

        /// <summary>
        /// Only references held directly in fields, arrays or generic lists are redirected to their
        /// clones. Unity also remaps references inside nested serialized classes.
        /// </summary>
        static void Remap(Component copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly)
                    {
                        continue;
                    }
                    object value = f.GetValue(copy);
                    Object single = value as Object;
                    if ((object)single != null)
                    {
                        Object mapped;
                        if (map.TryGetValue(single, out mapped))
                        {
                            f.SetValue(copy, mapped);
                        }
                        continue;
                    }
                    Array array = value as Array;
                    if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                        {
                            Object element = copied.GetValue(i) as Object;
                            Object mapped;
                            if ((object)element != null && map.TryGetValue(element, out mapped))
                            {
                                copied.SetValue(mapped, i);
                            }
                        }
                        f.SetValue(copy, copied);
                        continue;
                    }
                    IList list = value as IList;
                    if (list != null && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                    {
                        IList copied = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object element in list)
                        {
                            Object mapped;
                            Object e = element as Object;
                            copied.Add((object)e != null && map.TryGetValue(e, out mapped) ? mapped : element);
                        }
                        f.SetValue(copy, copied);
                    }
                }
            }
        }
    }
}
