/*
 * Steps the ParticleSystem on this GameObject every frame by the real time elapsed since the
 * previous frame.
 */
using UnityEngine;

//粒子特效类，用于播放持续特效粒子用的
public class ParticaleAnimator : MonoBehaviour
{
    private double lastTime;
    private ParticleSystem particle;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    //只调用这两个函数
    private void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        float elapsed = Time.realtimeSinceStartup - (float)lastTime;
        // Advances from the current state without a restart, including child systems.
        particle.Simulate(elapsed, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
