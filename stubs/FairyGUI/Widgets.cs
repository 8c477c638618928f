// Stand-in for FairyGUI (UI library, not served): GButton, GTextField, GRichTextField, GProgressBar, GGraph, GGroup, GMovieClip.
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class GButton : GComponent
    {
        public NAudioClip sound;

        // 按下的样子（不画）；点击本身由调用者 onClick.Call() 发出
        public void FireClick(bool downEffect)
        {
        }
    }

    // 文字原样保存，UBB/颜色标签也算文字
    public class GTextField : GObject
    {
    }

    public class GRichTextField : GTextField
    {
    }

    public class GProgressBar : GComponent
    {
        /// <summary>
        /// These are plain fields, so setting value or max redraws nothing, unlike FairyGUI, where
        /// both are properties that update the bar.
        /// </summary>
        public double max = 100;
        public double value;
    }

    public class GGraph : GObject
    {
        internal override DisplayObject CreateDisplayObject()
        {
            return new Shape(name);
        }

        public Shape shape
        {
            get { return displayObject as Shape; }
        }

        // 用包装好的GameObject替换图形，原来的显示物体销毁
        public void SetNativeObject(DisplayObject obj)
        {
            ReplaceDisplayObject(obj);
        }
    }

    // 组：同一父组件里 group 指向它的物体，组不可见时都不显示
    public class GGroup : GObject
    {
        internal override void VisibleChanged()
        {
            base.VisibleChanged();
            if (parent != null)
            {
                GObject[] siblings = parent.GetChildren();
                for (int i = 0; i < siblings.Length; i++)
                {
                    if (siblings[i] != this)
                    {
                        siblings[i].UpdateActive();
                    }
                }
            }
        }
    }

    // 逐帧动画：只计时。SetPlaySettings 设了次数时，播完这些次（每次 duration 秒，至少一帧）发 onPlayEnd
    public class GMovieClip : GObject, IFramePlayed
    {
        internal float duration;
        private int timesLeft;
        private float elapsed;
        private int startFrame;
        private bool _playing = true;
        public EventListener onPlayEnd { get; private set; }

        public GMovieClip()
        {
            onPlayEnd = new EventListener();
        }

        public bool playing
        {
            get { return _playing; }
            set
            {
                _playing = value;
                Schedule();
            }
        }

        /// <summary>
        /// Only times is used here: start, end and endAt are ignored and no frame ever changes.
        /// FairyGUI plays frames start to end and stops on endAt.
        /// </summary>
        public void SetPlaySettings(int start, int end, int times, int endAt)
        {
            timesLeft = times;
            elapsed = 0;
            startFrame = Time.frameCount;
            Schedule();
        }

        private void Schedule()
        {
            if (_playing && timesLeft > 0 && !isDisposed)
            {
                FrameDriver.Add(this);
            }
            else
            {
                FrameDriver.Remove(this);
            }
        }

        void IFramePlayed.Tick(float dt)
        {
            // 只有显示着才走
            if (FrameDriver.StartedThisFrame(startFrame) || !shown)
            {
                return;
            }
            elapsed += dt;
            if (!FrameDriver.Reached(elapsed, duration))
            {
                return;
            }
            elapsed = 0;
            timesLeft--;
            if (timesLeft == 0)
            {
                FrameDriver.Remove(this);
                onPlayEnd.Call();
            }
        }

        void IFramePlayed.Cancel()
        {
            timesLeft = 0;
        }

        public override void Dispose()
        {
            FrameDriver.Remove(this);
            base.Dispose();
        }
    }
}
