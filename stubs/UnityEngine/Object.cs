// Stand-in for the Unity engine (UnityEngine): Object (null-ness of destroyed objects, Destroy, Instantiate, FindObjectOfType, DontDestroyOnLoad).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;

        internal int instanceId;
        string objectName = string.Empty;
        internal bool destroyed;

        public Object()
        {
            instanceId = NewInstanceId();
        }

        internal static int NewInstanceId() { return nextInstanceId++; }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName() { return objectName; }
        internal virtual void SetName(string value) { objectName = value ?? string.Empty; }

        internal int GetInstanceID() { return instanceId; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>
        /// A non-null argument that is not an Object becomes null through the cast, so a destroyed
        /// object equals it here; Unity returns false for such arguments.
        /// </summary>
        public override bool Equals(object other) { return CompareBaseObjects(this, other as Object); }
        public override int GetHashCode() { return instanceId; }

        static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return lhs.destroyed;
            }
            if (lhsNull)
            {
                return rhs.destroyed;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static bool operator ==(Object x, Object y) { return CompareBaseObjects(x, y); }
        public static bool operator !=(Object x, Object y) { return !CompareBaseObjects(x, y); }
        public static implicit operator bool(Object exists) { return (object)exists != null && !exists.destroyed; }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if ((object)obj == null || obj.destroyed)
            {
                return;
            }
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component component = target as Component;
            if ((object)component != null)
            {
                go = component.gameObject;
            }
            if ((object)go != null)
            {
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            List<T> found = Find<T>(true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Find<T>(false).ToArray();
        }

        // Over active objects, in creation order.
        static List<T> Find<T>(bool first) where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.gameObjects)
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T)
                {
                    found.Add((T)(Object)go);
                }
                foreach (Component c in go.components)
                {
                    if (!c.destroyed && c is T)
                    {
                        found.Add((T)(Object)c);
                    }
                }
                if (first && found.Count > 0)
                {
                    break;
                }
            }
            return found;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Engine.Clone(original, position, rotation);
        }
    }
}
