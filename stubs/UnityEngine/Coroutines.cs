// Stand-in for Unity's UnityEngine (the engine is not rebuilt): coroutines and what they yield (WaitForSeconds, WaitForFixedUpdate, WaitForEndOfFrame, AsyncOperation).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        // scaled time
        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // a scene load or unload: done on the next frame
    public class AsyncOperation : YieldInstruction
    {
        Action<AsyncOperation> completedHandlers;
        internal Action work;

        /// <summary>
        /// Unity's AsyncOperation also has progress, priority and allowSceneActivation; this stub
        /// keeps only isDone and completed, so a load cannot be held back from activating.
        /// </summary>
        public bool isDone { get; private set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove { completedHandlers -= value; }
        }

        // called by the engine at the start of each frame until done
        internal void Tick()
        {
            work?.Invoke();
            isDone = true;
            completedHandlers?.Invoke(this);
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Seconds, FixedUpdate, EndOfFrame, Routine, Operation }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        int waitFrame;
        double waitUntil;
        Coroutine waitRoutine;
        AsyncOperation waitOperation;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal void Stop()
        {
            done = true;
        }

        // may it go on in the frame phase (after Update)?
        internal bool ReadyInFrame()
        {
            switch (wait)
            {
                case Wait.Frame:
                    return Time.frameCount > waitFrame;
                case Wait.Seconds:
                    return Time.frameCount > waitFrame && Time.scaledTime >= waitUntil - 1e-5;
                case Wait.Routine:
                    return waitRoutine.done;
                case Wait.Operation:
                    return waitOperation.isDone;
                default:
                    return false;
            }
        }

        // runs to the next yield; a yielded IEnumerator runs nested to its end
        internal void Advance()
        {
            while (!done)
            {
                if (!owner.IsAlive || !owner.gameObject.activeInHierarchy)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (done)
                {
                    return;
                }
                if (!moved)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        // a coroutine that waits for this one goes on at once
                        foreach (Coroutine c in Engine.coroutines.ToArray())
                        {
                            if (!c.done && c.wait == Wait.Routine && c.waitRoutine == this)
                            {
                                c.Advance();
                            }
                        }
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                waitFrame = Time.frameCount;
                if (y is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (y is WaitForSeconds s)
                {
                    wait = Wait.Seconds;
                    waitUntil = Time.scaledTime + s.seconds;
                }
                else if (y is WaitForFixedUpdate)
                {
                    wait = Wait.FixedUpdate;
                }
                else if (y is WaitForEndOfFrame)
                {
                    wait = Wait.EndOfFrame;
                }
                else if (y is Coroutine c)
                {
                    wait = Wait.Routine;
                    waitRoutine = c;
                }
                else if (y is AsyncOperation op)
                {
                    wait = Wait.Operation;
                    waitOperation = op;
                }
                else
                {
                    wait = Wait.Frame;
                }
                return;
            }
        }
    }
}
