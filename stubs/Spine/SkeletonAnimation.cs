// Stand-in for Spine's spine-unity runtime (not served): SkeletonAnimation, the component that plays a skeleton's animations.
using UnityEngine;
using Spine;

// The game's own lines name SkeletonAnimation with no Spine using (MainHero, TeamBtn, LuckBox), as the
// spine-unity of the game's time kept it in the global namespace.
public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    // the animation that Reset starts on track 0 (set in the prefab), and whether it loops
    public string AnimationName;
    public bool loop;
    public string initialSkinName;
    public float timeScale = 1;
    // the game's own addition: advance by unscaled time (the guide plays while Time.timeScale is 0)
    public bool dontusetimescale;

    public AnimationState state;
    public Skeleton skeleton;

    void Awake()
    {
        Reset();
    }

    // builds the skeleton and a new animation state from the data asset, then starts AnimationName
    public void Reset()
    {
        state = null;
        skeleton = null;
        if (skeletonDataAsset == null)
        {
            Debug.LogError("SkeletonAnimation " + name + ": no skeletonDataAsset");
            return;
        }
        SkeletonData data = skeletonDataAsset.GetSkeletonData(false);
        skeleton = new Skeleton(data);
        state = new AnimationState(skeletonDataAsset.GetAnimationStateData());
        if (!string.IsNullOrEmpty(AnimationName))
        {
            state.SetAnimation(0, AnimationName, loop);
        }
    }

    void Update()
    {
        if (state == null)
        {
            return;
        }
        float delta = dontusetimescale ? Time.unscaledDeltaTime : Time.deltaTime;
        state.Update(delta * timeScale);
    }
}

namespace Spine.Unity
{
    // The name that the placeholder prefabs give ("Spine.Unity.SkeletonAnimation") and that the
    // `using Spine.Unity;` lines import; it is the SkeletonAnimation above.
    public class SkeletonAnimation : global::SkeletonAnimation
    {
    }
}
