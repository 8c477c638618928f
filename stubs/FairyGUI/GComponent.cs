// Stand-in for FairyGUI (UI library, not served): GComponent (children, controllers, transitions) and GRoot.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public class GComponent : GObject
    {
        private readonly List<GObject> _children = new List<GObject>();
        internal readonly List<Controller> controllers = new List<Controller>();
        internal readonly List<Transition> transitions = new List<Transition>();
        public bool fairyBatching;

        // 有"title"子物体时，文字就是它的文字（按钮、标签、对话泡泡）
        public override string text
        {
            get
            {
                GObject title = GetChild("title");
                return title != null ? title.text : base.text;
            }
            set
            {
                GObject title = GetChild("title");
                if (title != null)
                {
                    title.text = value;
                }
                else
                {
                    base.text = value;
                }
            }
        }

        // 有"icon"子物体时，图标也交给它
        public override string icon
        {
            get { return base.icon; }
            set
            {
                base.icon = value;
                GObject iconChild = GetChild("icon");
                if (iconChild != null)
                {
                    iconChild.icon = value;
                }
            }
        }

        public GObject AddChild(GObject child)
        {
            return AddChildAt(child, child.parent == this ? _children.Count - 1 : _children.Count);
        }

        public GObject AddChildAt(GObject child, int index)
        {
            if (child.parent == this)
            {
                SetChildIndex(child, index);
                return child;
            }
            if (child.parent != null)
            {
                child.parent.RemoveChild(child);
            }
            _children.Insert(index, child);
            child.parent = this;
            child.AttachTransform();
            child.UpdateActive();
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (child.parent != this)
            {
                return child;
            }
            _children.Remove(child);
            child.parent = null;
            child.AttachTransform();
            child.UpdateActive();
            return child;
        }

        internal void ChildDisposed(GObject child)
        {
            _children.Remove(child);
        }

        public GObject GetChild(string name)
        {
            for (int i = 0; i < _children.Count; i++)
            {
                if (_children[i].name == name)
                {
                    return _children[i];
                }
            }
            return null;
        }

        public GObject GetChildAt(int index)
        {
            return _children[index];
        }

        public GObject[] GetChildren()
        {
            return _children.ToArray();
        }

        public int GetChildIndex(GObject child)
        {
            return _children.IndexOf(child);
        }

        /// <summary>
        /// A non-child is simply inserted here, whereas FairyGUI throws an ArgumentException for an
        /// object that is not in this container.
        /// </summary>
        public void SetChildIndex(GObject child, int index)
        {
            _children.Remove(child);
            _children.Insert(Mathf.Clamp(index, 0, _children.Count), child);
        }

        // 移到index那个位置的物体前面；往后移时，自己让出的位置要算进去
        public int SetChildIndexBefore(GObject child, int index)
        {
            int old = _children.IndexOf(child);
            if (old < index)
            {
                index--;
            }
            index = Mathf.Clamp(index, 0, _children.Count - 1);
            SetChildIndex(child, index);
            return index;
        }

        public Controller GetController(string name)
        {
            for (int i = 0; i < controllers.Count; i++)
            {
                if (controllers[i].name == name)
                {
                    return controllers[i];
                }
            }
            return null;
        }

        public Transition GetTransition(string name)
        {
            for (int i = 0; i < transitions.Count; i++)
            {
                if (transitions[i].name == name)
                {
                    return transitions[i];
                }
            }
            return null;
        }

        public void MakeFullScreen()
        {
            SetSize(GRoot.inst.width, GRoot.inst.height);
        }

        internal override void UpdateActive()
        {
            base.UpdateActive();
            for (int i = 0; i < _children.Count; i++)
            {
                _children[i].UpdateActive();
            }
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            for (int i = 0; i < transitions.Count; i++)
            {
                transitions[i].Stop();
            }
            GObject[] children = _children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                children[i].Dispose();
            }
            base.Dispose();
        }
    }

    // UI的根：加到它下面（一路可见）的物体才显示。引擎重置时换一个新的根
    public class GRoot : GComponent
    {
        private static GRoot _inst;

        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot();
                    _inst.name = "GRoot";
                    // The root size is fixed at 1280 by 720 in this stub, where FairyGUI's GRoot
                    // sizes itself from the screen.
                    _inst.SetSize(1280, 720);
                    _inst.displayObject.gameObject.SetActive(true);
                    Engine.OnReset += Reset;
                }
                return _inst;
            }
        }

        private static void Reset()
        {
            Engine.OnReset -= Reset;
            GRoot old = _inst;
            _inst = null;
            old.Dispose();
        }
    }
}
