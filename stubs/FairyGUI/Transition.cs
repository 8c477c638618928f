// Stand-in for FairyGUI (UI library, not served): Transition, a named animation of a component that only takes its duration.
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public delegate void PlayCompleteCallback();

    /// <summary>
    /// This only waits out the duration and then calls back; FairyGUI's Transition also animates
    /// the component's properties.
    /// </summary>
    public class Transition : IFramePlayed
    {
        public string name;
        private readonly float duration;
        private float elapsed;
        private int startFrame;
        private PlayCompleteCallback onComplete;
        public bool invalidateBatchingEveryFrame;
        private bool playing;

        internal Transition(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public void Play()
        {
            Play(null);
        }

        // 从下一帧起按不受timeScale影响的时间走完duration（至少一帧）后回调
        public void Play(PlayCompleteCallback onComplete)
        {
            Stop();
            this.onComplete = onComplete;
            elapsed = 0;
            startFrame = Time.frameCount;
            playing = true;
            FrameDriver.Add(this);
        }

        // 停下，不回调
        public void Stop()
        {
            if (!playing)
            {
                return;
            }
            playing = false;
            onComplete = null;
            FrameDriver.Remove(this);
        }

        void IFramePlayed.Tick(float dt)
        {
            if (FrameDriver.StartedThisFrame(startFrame))
            {
                return;
            }
            elapsed += dt;
            if (!FrameDriver.Reached(elapsed, duration))
            {
                return;
            }
            PlayCompleteCallback callback = onComplete;
            Stop();
            if (callback != null)
            {
                callback();
            }
        }

        void IFramePlayed.Cancel()
        {
            playing = false;
            onComplete = null;
        }
    }
}
