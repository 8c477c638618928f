// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Component and Behaviour.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject gameObjectValue;

        public GameObject gameObject
        {
            get { return gameObjectValue; }
            internal set { gameObjectValue = value; }
        }

        public Transform transform
        {
            get { return gameObjectValue.transform; }
        }

        public override string name
        {
            get { return gameObjectValue.name; }
            set { gameObjectValue.name = value; }
        }

        internal override bool IsAlive
        {
            get { return !destroyed && !gameObjectValue.destroyed; }
        }

        public T GetComponent<T>()
        {
            return gameObjectValue.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            // This stub searches the object's own components even when the object is inactive, and
            // skips only children whose activeSelf is false; Unity returns a component only from
            // an active GameObject.
            return gameObjectValue.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObjectValue.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            gameObjectValue.SendMessage(methodName);
        }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        // OnEnable/OnDisable when it changes on an active object
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue == value)
                {
                    return;
                }
                enabledValue = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeState)
                {
                    if (value)
                    {
                        Engine.Enable(b);
                    }
                    else
                    {
                        Engine.Disable(b, false);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && gameObject.activeInHierarchy; }
        }
    }
}
