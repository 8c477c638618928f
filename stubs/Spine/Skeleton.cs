// Stand-in for Spine's spine-unity runtime (not served): Skeleton, SkeletonData, Skin, Animation, Event and EventData.
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData data;
        public bool flipX;

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        public SkeletonData Data
        {
            get { return data; }
        }

        public bool FlipX
        {
            get { return flipX; }
            set { flipX = value; }
        }
    }

    public class SkeletonData
    {
        internal List<Animation> animations = new List<Animation>();
        internal List<Skin> skins = new List<Skin>();

        // null when the skeleton has no animation of that name
        public Animation FindAnimation(string animationName)
        {
            // A null name is compared like any other here, and FindSkin below does the same.
            // spine-csharp's finders throw ArgumentNullException for a null name.
            foreach (Animation a in animations)
            {
                if (a.name == animationName)
                {
                    return a;
                }
            }
            return null;
        }

        public Skin FindSkin(string skinName)
        {
            foreach (Skin s in skins)
            {
                if (s.name == skinName)
                {
                    return s;
                }
            }
            return null;
        }
    }

    public class Skin
    {
        internal string name;

        public Skin(string name)
        {
            this.name = name;
        }
    }

    public class Animation
    {
        public string name;
        public float duration;
        // this animation's events, sorted by time
        internal List<Event> events = new List<Event>();

        public Animation(string name, float duration)
        {
            this.name = name;
            this.duration = duration;
        }

        public string Name
        {
            get { return name; }
        }

        public float Duration
        {
            get { return duration; }
        }
    }

    public class EventData
    {
        public string name;

        public EventData(string name)
        {
            this.name = name;
        }
    }

    public class Event
    {
        internal EventData data;
        internal float time;

        public Event(EventData data, float time)
        {
            this.data = data;
            this.time = time;
        }

        public EventData Data
        {
            get { return data; }
        }
    }
}
