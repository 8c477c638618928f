// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Object with Unity's fake null, Destroy, Instantiate.
namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Object with its fake null: an object whose IsAlive is false counts as null
    /// in ==, != and the bool conversion.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        // a destroyed object (or a component of a destroyed GameObject) counts as null
        internal virtual bool IsAlive
        {
            get { return !destroyed; }
        }

        static bool IsNull(Object o)
        {
            return (object)o == null || !o.IsAlive;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a);
            bool bn = IsNull(b);
            if (an || bn)
            {
                return an && bn;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return (other == null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // destroyed at the end of the current frame
        public static void Destroy(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            Engine.DestroyNow(obj);
        }

        // a GameObject (prefab template or scene object) is copied with its children and components;
        // other objects (assets) are returned as they are
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null)
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            if (go == null)
            {
                // Any original that is not a GameObject, such as a component or a
                // ScriptableObject, comes back as the same object in this stub, while Unity
                // returns a new clone, copying a component's whole GameObject.
                return original;
            }
            GameObject copy = Prefabs.Copy(go);
            Engine.AddToScene(copy);
            return copy as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            if (original == null)
            {
                throw new System.ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject go = original as GameObject;
            if (go == null)
            {
                return original;
            }
            GameObject copy = Prefabs.Copy(go);
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            Engine.AddToScene(copy);
            return copy as T;
        }
    }
}
