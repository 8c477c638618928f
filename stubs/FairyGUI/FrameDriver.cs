// Stand-in for FairyGUI (UI library, not served): the frame clock that plays transitions and movie clips (FairyGUI.Utils).
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI.Utils
{
    internal interface IFramePlayed
    {
        void Tick(float dt);
        void Cancel();
    }

    // 每帧（Engine.OnFrame）按不受timeScale影响的时间推进正在播放的动效；引擎重置时全部停掉
    internal static class FrameDriver
    {
        private static readonly List<IFramePlayed> playing = new List<IFramePlayed>();
        private static bool hooked;

        internal static void Add(IFramePlayed p)
        {
            if (!hooked)
            {
                hooked = true;
                Engine.OnFrame += OnFrame;
                Engine.OnReset += OnReset;
            }
            if (!playing.Contains(p))
            {
                playing.Add(p);
            }
        }

        internal static void Remove(IFramePlayed p)
        {
            playing.Remove(p);
        }

        private static void OnFrame()
        {
            IFramePlayed[] now = playing.ToArray();
            for (int i = 0; i < now.Length; i++)
            {
                if (playing.Contains(now[i]))
                {
                    now[i].Tick(Time.unscaledDeltaTime);
                }
            }
        }

        // 在这一帧里才开始播放的，从下一帧起计时
        internal static bool StartedThisFrame(int startFrame)
        {
            return startFrame == Time.frameCount;
        }

        // 时间累加的浮点误差不让它多走一帧
        internal static bool Reached(float elapsed, float duration)
        {
            return elapsed >= duration - 0.0001f;
        }

        private static void OnReset()
        {
            IFramePlayed[] now = playing.ToArray();
            playing.Clear();
            for (int i = 0; i < now.Length; i++)
            {
                now[i].Cancel();
            }
        }
    }
}
