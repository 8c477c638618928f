// Stand-in for Spine's spine-unity runtime (not served): SkeletonDataAsset, a skeleton's data read from Assets/Resources/<path>.json.
using System.Collections.Generic;
using UnityEngine;
using Spine;

// Loaded by Resources.Load as a ScriptableObject (JSON fields below); global namespace like SkeletonAnimation.
public class SkeletonDataAsset : ScriptableObject
{
    public class EventInfo
    {
        public string name;
        public float time;
    }

    public class AnimationInfo
    {
        public string name;
        public float duration;
        public List<EventInfo> events = new List<EventInfo>();
    }

    public float defaultMix;
    public List<string> skins = new List<string>();
    public List<AnimationInfo> animations = new List<AnimationInfo>();

    private SkeletonData skeletonData;
    private AnimationStateData stateData;

    /// <summary>
    /// quiet is ignored because nothing here logs or can fail. In spine-unity it silences load
    /// errors.
    /// </summary>
    public SkeletonData GetSkeletonData(bool quiet)
    {
        if (skeletonData == null)
        {
            skeletonData = new SkeletonData();
            foreach (string s in skins)
            {
                skeletonData.skins.Add(new Skin(s));
            }
            Dictionary<string, EventData> eventDatas = new Dictionary<string, EventData>();
            foreach (AnimationInfo a in animations)
            {
                Spine.Animation animation = new Spine.Animation(a.name, a.duration);
                foreach (EventInfo e in a.events)
                {
                    if (!eventDatas.ContainsKey(e.name))
                    {
                        eventDatas[e.name] = new EventData(e.name);
                    }
                    animation.events.Add(new Spine.Event(eventDatas[e.name], e.time));
                }
                animation.events.Sort((x, y) => x.time.CompareTo(y.time));
                skeletonData.animations.Add(animation);
            }
        }
        return skeletonData;
    }

    public AnimationStateData GetAnimationStateData()
    {
        if (stateData == null)
        {
            // defaultMix is not copied into DefaultMix, which stays 0. spine-unity sets it from
            // the asset.
            stateData = new AnimationStateData(GetSkeletonData(false));
        }
        return stateData;
    }
}
