// Stand-in for the Unity engine (UnityEngine): GameObject (activation, components, tags, SendMessage, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool activeCached;
        internal bool keepOnLoad;
        Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            Engine.gameObjects.Add(this);
            transformValue = new Transform();
            Engine.Attach(this, transformValue);
            activeCached = true;
        }

        /// <summary>
        /// Any string is accepted, and CompareTag only tests equality. Unity rejects tags that are
        /// not defined in its tag settings.
        /// </summary>
        public string tag;

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed)
                {
                    return false;
                }
                Transform t = transformValue;
                while ((object)t != null)
                {
                    if (!t.gameObject.activeSelfValue)
                    {
                        return false;
                    }
                    t = t.parentValue;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (destroyed || activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Engine.RefreshActive(this);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Engine.Attach(this, c);
            if (c is TextMesh && (object)GetComponent<MeshRenderer>() == null)
            {
                Engine.Attach(this, new MeshRenderer());
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Inactive objects are searched too, whereas Unity's GetComponentInParent skips inactive
        /// objects unless includeInactive is true.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            Transform t = transformValue;
            while ((object)t != null)
            {
                Component c = t.gameObject.GetComponent(typeof(T));
                if ((object)c != null)
                {
                    return (T)(object)c;
                }
                t = t.parentValue;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.gameObjects)
            {
                if (!go.destroyed && go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
