// Stand-in for FairyGUI (UI library, not served): GObject, the base of every UI object (no drawing: state, tree, events).
using UnityEngine;

namespace FairyGUI
{
    public class GObject
    {
        private string _name = string.Empty;
        private bool _visible = true;
        private float _x;
        private float _y;
        private float _z;
        private float _width;
        private float _height;
        private string _text;
        private string _icon;

        public DisplayObject displayObject;
        public GComponent parent { get; internal set; }
        public GGroup group;
        public float alpha = 1;
        public float rotationY;
        public bool isDisposed { get; private set; }
        public EventListener onClick { get; private set; }

        public GObject()
        {
            onClick = new EventListener();
            displayObject = CreateDisplayObject();
        }

        internal virtual DisplayObject CreateDisplayObject()
        {
            return new DisplayObject(_name);
        }

        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                displayObject.gameObject.name = value;
            }
        }

        public bool visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                VisibleChanged();
            }
        }

        internal virtual void VisibleChanged()
        {
            UpdateActive();
        }

        public virtual string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public virtual string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        public float x
        {
            get { return _x; }
            set { SetPosition(value, _y, _z); }
        }

        public float y
        {
            get { return _y; }
            set { SetPosition(_x, value, _z); }
        }

        public Vector3 position
        {
            get { return new Vector3(_x, _y, _z); }
            set { SetPosition(value.x, value.y, value.z); }
        }

        public void SetPosition(float xv, float yv, float zv)
        {
            _x = xv;
            _y = yv;
            _z = zv;
            PlaceTransform();
        }

        public float width
        {
            get { return _width; }
            set { SetSize(value, _height); }
        }

        public float height
        {
            get { return _height; }
            set { SetSize(_width, value); }
        }

        public Vector2 size
        {
            get { return new Vector2(_width, _height); }
            set { SetSize(value.x, value.y); }
        }

        /// <summary>
        /// This only stores the size, whereas FairyGUI also resizes the display object and notifies
        /// relations and size listeners.
        /// </summary>
        public void SetSize(float wv, float hv)
        {
            _width = wv;
            _height = hv;
        }

        /// <summary>
        /// Both arguments are ignored, so the pivot never changes; FairyGUI's SetPivot moves the
        /// object's pivot.
        /// </summary>
        public void SetPivot(float xv, float yv)
        {
        }

        // 把本物体里的一点换到另一个物体的坐标里（都按左上角原点、向下为y，不算缩放旋转）
        public Vector2 TransformPoint(Vector2 pt, GObject targetSpace)
        {
            Vector2 global = pt;
            for (GObject o = this; o != null; o = o.parent)
            {
                global.x += o._x;
                global.y += o._y;
            }
            for (GObject o = targetSpace; o != null; o = o.parent)
            {
                global.x -= o._x;
                global.y -= o._y;
            }
            return global;
        }

        public GComponent asCom
        {
            get { return this as GComponent; }
        }

        public GButton asButton
        {
            get { return this as GButton; }
        }

        public GTextField asTextField
        {
            get { return this as GTextField; }
        }

        public GProgressBar asProgress
        {
            get { return this as GProgressBar; }
        }

        public GGraph asGraph
        {
            get { return this as GGraph; }
        }

        public GGroup asGroup
        {
            get { return this as GGroup; }
        }

        public GMovieClip asMovieClip
        {
            get { return this as GMovieClip; }
        }

        // 在GRoot下、自己和所在组、各级父物体都可见时才算显示着；显示着的物体的gameObject才是激活的
        internal bool shown
        {
            get
            {
                if (isDisposed)
                {
                    return false;
                }
                if (this is GRoot)
                {
                    return this == GRoot.inst;
                }
                if (!_visible || parent == null)
                {
                    return false;
                }
                for (GGroup g = group; g != null; g = g.group)
                {
                    if (!g._visible)
                    {
                        return false;
                    }
                }
                return parent.shown;
            }
        }

        internal virtual void UpdateActive()
        {
            if (isDisposed)
            {
                return;
            }
            bool active = shown;
            if (displayObject.gameObject != null && displayObject.gameObject.activeSelf != active)
            {
                displayObject.gameObject.SetActive(active);
            }
        }

        // 显示物体的Transform跟着GObject树挂：父组件的gameObject下面
        internal void AttachTransform()
        {
            if (displayObject.isDisposed)
            {
                return;
            }
            Transform t = displayObject.gameObject.transform;
            t.SetParent(parent == null ? null : parent.displayObject.gameObject.transform, false);
            PlaceTransform();
        }

        private void PlaceTransform()
        {
            if (displayObject.isDisposed)
            {
                return;
            }
            displayObject.gameObject.transform.localPosition = new Vector3(_x, -_y, _z);
        }

        // 换一个显示物体（GGraph.SetNativeObject）：旧的销毁，新的挂到原来的位置
        internal void ReplaceDisplayObject(DisplayObject obj)
        {
            DisplayObject old = displayObject;
            displayObject = obj;
            obj.gameObject.name = _name;
            if (old != obj)
            {
                old.Dispose();
            }
            AttachTransform();
            UpdateActive();
        }

        public virtual void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            if (parent != null)
            {
                parent.ChildDisposed(this);
                parent = null;
            }
            displayObject.Dispose();
        }
    }
}
