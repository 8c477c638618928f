// Stand-in for Spine's spine-unity runtime (not served): AnimationState (tracks of TrackEntry, queued animations, events), AnimationStateData.
using System;
using System.Collections.Generic;

namespace Spine
{
    public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);

    public class AnimationStateData
    {
        internal SkeletonData skeletonData;
        // mixing is not played by the stand-in; the value is kept
        public float DefaultMix;

        public AnimationStateData(SkeletonData skeletonData)
        {
            this.skeletonData = skeletonData;
        }
    }

    public class TrackEntry
    {
        public Animation animation;
        internal bool loop;
        // seconds played on this entry
        internal float time;
        // for a queued entry: the time of the entry before it at which this one starts
        internal float delay;
        internal TrackEntry next;

        public Animation Animation
        {
            get { return animation; }
        }
    }

    public class AnimationState
    {
        internal AnimationStateData data;
        private List<TrackEntry> tracks = new List<TrackEntry>();
        private float timeScale = 1;

        // raised when play crosses an event's time (once per loop for looping entries)
        public event EventDelegate Event;

        public AnimationState(AnimationStateData data)
        {
            this.data = data;
        }

        public float TimeScale
        {
            get { return timeScale; }
            set { timeScale = value; }
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            if (trackIndex >= tracks.Count)
            {
                return null;
            }
            return tracks[trackIndex];
        }

        // plays the animation now on that track, dropping what was playing and what was queued
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(animationName, loop);
            while (tracks.Count <= trackIndex)
            {
                tracks.Add(null);
            }
            tracks[trackIndex] = entry;
            return entry;
        }

        // queues the animation after the last entry of the track: it starts when that entry has played
        // `delay` seconds; delay <= 0 means the last entry's duration plus delay
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                return SetAnimation(trackIndex, animationName, loop);
            }
            while (last.next != null)
            {
                last = last.next;
            }
            TrackEntry entry = NewEntry(animationName, loop);
            if (delay <= 0)
            {
                delay += last.animation.duration;
            }
            entry.delay = delay;
            last.next = entry;
            return entry;
        }

        public void Update(float delta)
        {
            delta *= timeScale;
            for (int i = 0; i < tracks.Count; i++)
            {
                if (tracks[i] != null)
                {
                    Advance(i, tracks[i], delta);
                }
            }
        }

        private TrackEntry NewEntry(string animationName, bool loop)
        {
            Animation animation = data.skeletonData.FindAnimation(animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName);
            }
            TrackEntry entry = new TrackEntry();
            entry.animation = animation;
            entry.loop = loop;
            return entry;
        }

        private void Advance(int trackIndex, TrackEntry entry, float delta)
        {
            float from = entry.time;
            float to = from + delta;
            TrackEntry next = entry.next;
            if (next != null && to >= next.delay)
            {
                entry.time = next.delay;
                FireEvents(trackIndex, entry, from, next.delay);
                if (tracks[trackIndex] != entry)
                {
                    return;
                }
                tracks[trackIndex] = next;
                Advance(trackIndex, next, to - Math.Max(from, next.delay));
                return;
            }
            entry.time = to;
            FireEvents(trackIndex, entry, from, to);
        }

        // raises Event for each event of the entry's animation whose time is in [from, to) of play time
        private void FireEvents(int trackIndex, TrackEntry entry, float from, float to)
        {
            Animation animation = entry.animation;
            float duration = animation.duration;
            if (!entry.loop || duration <= 0)
            {
                foreach (Event e in animation.events)
                {
                    if (e.time >= from && e.time < to && tracks[trackIndex] == entry)
                    {
                        Raise(trackIndex, e);
                    }
                }
                return;
            }
            int loopIndex = (int)(from / duration);
            while (loopIndex * duration < to)
            {
                float loopStart = loopIndex * duration;
                foreach (Event e in animation.events)
                {
                    float t = loopStart + e.time;
                    if (t >= from && t < to && tracks[trackIndex] == entry)
                    {
                        Raise(trackIndex, e);
                    }
                }
                loopIndex++;
            }
        }

        private void Raise(int trackIndex, Event e)
        {
            if (Event != null)
            {
                Event(this, trackIndex, e);
            }
        }
    }
}
