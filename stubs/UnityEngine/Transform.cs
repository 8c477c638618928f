// Stand-in for Unity's UnityEngine (the engine is not rebuilt): Transform (hierarchy, position, scale, rotation; rotation does not move children).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Transform as a parent and child tree with local position, scale and
    /// rotation, from which the world values are worked out on each read.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        // world position = parent position + local position scaled by the parent's world scale
        public Vector3 position
        {
            // World position here is the parent's position plus the local position scaled by the
            // parent's world scale, and the parent's rotation is ignored. Unity also rotates the
            // local position by the parent's rotation, so under a rotated parent this stub gives
            // other positions than Unity does, and the setter below undoes the same sum.
            get { return parentValue == null ? localPosition : parentValue.position + Vector3.Scale(parentValue.lossyScale, localPosition); }
            set { localPosition = parentValue == null ? value : Divide(value - parentValue.position, parentValue.lossyScale); }
        }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        // setting it keeps the world position, rotation and scale
        public Transform parent
        {
            get { return parentValue; }
            set { SetParent(value, true); }
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position;
            Vector3 scale = lossyScale;
            Quaternion rot = rotation;
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = pos;
                localScale = newParent == null ? scale : Divide(scale, newParent.lossyScale);
                rotation = rot;
            }
            if (gameObject.inScene)
            {
                Engine.RefreshActive(gameObject);
            }
        }

        // a child by name, or a path "a/b" below this transform; inactive children too
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                {
                    if (c.name == part)
                    {
                        next = c;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
        }
    }
}
