// Stand-in for Unity's UnityEngine (the engine is not rebuilt): GameObject (components, activation, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelfValue = true;
        // part of the running scene (false for prefab templates and copies not yet placed)
        internal bool inScene;
        // activeInHierarchy as last seen by the lifecycle (Awake/OnEnable/OnDisable sent)
        internal bool activeState;
        internal string tag = "Untagged";
        // the placeholder scene a root object was loaded from (null: made by code)
        internal string scene;

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool placeInScene)
        {
            this.name = name;
            Transform t = new Transform();
            t.gameObject = this;
            components.Add(t);
            if (placeInScene)
            {
                Engine.AddToScene(this);
            }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return inScene && !destroyed && activeSelfValue
                    && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Engine.RefreshActive(this);
        }

        // sets activeSelf without lifecycle calls (objects not in the scene yet)
        internal void SetActiveSelfRaw(bool value)
        {
            activeSelfValue = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake at once (OnEnable too) when the object is active, else on its activation
        public Component AddComponent(Type componentType)
        {
            Component c = CreateComponent(componentType);
            if (c is ParticleSystem && GetComponent<Renderer>() == null)
            {
                CreateComponent(typeof(ParticleSystemRenderer));
            }
            if (inScene)
            {
                Engine.Register(c);
                if (activeState)
                {
                    Engine.Activate(c);
                }
            }
            return c;
        }

        // a component without lifecycle calls (templates, copies)
        internal Component CreateComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (type.IsInstanceOfType(components[i]))
                {
                    return components[i];
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        // this object, then active children depth first
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            CollectInChildren(list);
            return list.ToArray();
        }

        void CollectInChildren<T>(List<T> list)
        {
            list.AddRange(GetComponents<T>());
            foreach (Transform child in transform.children)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.CollectInChildren(list);
                }
            }
        }

        // calls the method of that name (any access level) on every MonoBehaviour of this active object
        public void SendMessage(string methodName)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.IsAlive && Engine.CallMessage(b, methodName, null))
                {
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // an active object by name, or by path "a/b" (ending in b under a; "/a/b": a is a root)
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.sceneObjects)
            {
                if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy)
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 2;
                while (i >= 0 && t.parent != null && t.parent.name == parts[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }
    }
}
