// Stand-in for FairyGUI (UI library, not served): DisplayObject (a stand-in GameObject under each GObject), Shape, GoWrapper.
using UnityEngine;

namespace FairyGUI
{
    public class DisplayObject
    {
        public GameObject gameObject;
        public bool perspective;
        internal bool isDisposed;

        internal DisplayObject(string name)
        {
            gameObject = new GameObject(name);
            gameObject.SetActive(false);
        }

        public void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            // 引擎重置时物体可能已经被销毁了
            if (gameObject != null)
            {
                Object.Destroy(gameObject);
            }
        }
    }

    // 图形：没有画面，只记下大小
    public class Shape : DisplayObject
    {
        public float width;
        public float height;

        internal Shape(string name) : base(name)
        {
        }

        /// <summary>
        /// This draws nothing, unlike FairyGUI's Shape, which draws the ellipse.
        /// </summary>
        public void DrawEllipse(Color color)
        {
        }
    }

    // 把一个普通GameObject包进UI：目标挂到包装物体下面，随UI显示/隐藏
    public class GoWrapper : DisplayObject
    {
        public GoWrapper(GameObject target) : base("GoWrapper")
        {
            target.transform.SetParent(gameObject.transform, false);
        }
    }
}
