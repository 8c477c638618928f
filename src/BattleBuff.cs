/*
 * Represents one timed effect on a Role. Init applies the effect to the target's attributes and
 * keeps the returned undo callback. For POISON and BURN it also sets up periodic damage, and for
 * some types it spawns a visual parented to the target, with a callback that keeps that visual's
 * sorting order current. The owner then calls Update each frame: it counts the duration down,
 * deals damage every two seconds, and once time runs out it calls Clear to undo the attribute
 * change and destroy the visual. ClearBuffFx removes only the visual.
 */
using UnityEngine;
using System;

[Serializable]
public class BattleBuff  {
    //类型
    public BuffType bufftype;
    //参数
    public int buffvalue;
    //时限计时
    public float timecounting = 0;
    //触发性计时
    public float hitcounting = 0;
    //buff特效对象
    public GameObject buffObj;

    /// <summary>
    /// Built in Init to suit whichever renderer kind the effect carries; it stays null when there
    /// is no effect or none of the three kinds is found, and Update then skips it.
    /// </summary>
    private Action<int> SetOrderAct;
    /// <summary>
    /// Returned by target.attribute.AddBuff in Init and run by Clear to undo the attribute change.
    /// </summary>
    private Action recoverAct;
    /// <summary>
    /// Set only for POISON and BURN; both take buffvalue HP from the target and credit the
    /// attacker.
    /// </summary>
    private Action hitAct;

    public void Init(Role attacker, Role target, BuffType type, int value, float time)
    {
        bufftype = type;
        buffvalue = value;
        // Remaining duration in seconds, counted down by Update.
        timecounting = time;
        //初始化恢复时回调
        recoverAct = target.attribute.AddBuff(type, value);
        //hit回调
        if (type == BuffType.POISON)
        {
            hitAct = () =>
            {
                // The lambda reads buffvalue when it runs, not when it is built, so changing
                // buffvalue later changes the damage per tick.
                target.loseHp(buffvalue, attacker);
            };
        }
        else if (type == BuffType.BURN)
        {
            hitAct = () =>
            {
                target.loseHp(buffvalue, attacker);
            };
        }
        //特效
        if (type == BuffType.STUN)
        {
            // Hero targets get the 01 variant of each effect and other targets the 02 variant; the
            // stun visual sits 0.2 units below the target's hp child.
            if (target.IsHero())
            {
                buffObj = BattleManager.GetInstance().InitFx("stun01", target.transform.FindChild("hp").position - Vector3.up * 0.2f, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            else
            {
                buffObj = BattleManager.GetInstance().InitFx("stun02", target.transform.FindChild("hp").position - Vector3.up * 0.2f, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            BattlePanel.GetInstance().InitState(BattleStateType.STUN, target);
        }
        else if (type == BuffType.BURN)
        {
            if (target.IsHero())
            {
                buffObj = BattleManager.GetInstance().InitFx("fire01", target.transform.position, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            else
            {
                buffObj = BattleManager.GetInstance().InitFx("fire02", target.transform.position, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            BattlePanel.GetInstance().InitState(BattleStateType.BURN, target);
        }
        else if (type == BuffType.POISON)
        {
            if (target.IsHero())
            {
                buffObj = BattleManager.GetInstance().InitFx("poison01", target.transform.position, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            else
            {
                buffObj = BattleManager.GetInstance().InitFx("poison02", target.transform.position, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 1);
            }
            BattlePanel.GetInstance().InitState(BattleStateType.POISON, target);
        }
        else if (type == BuffType.SHIELD)
        {
            if (target.IsHero())
            {
                // Shield and god visuals use the skeleton's sortingOrder + 2, one step above the +
                // 1 used by the others.
                buffObj = BattleManager.GetInstance().InitFx("shield01", target.transform.position + Vector3.up * 0.35f, target.skeleton.GetComponent<MeshRenderer>().sortingOrder +2);
            }
            else
            {
                buffObj = BattleManager.GetInstance().InitFx("shield02", target.transform.position + Vector3.up * 0.2f, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 2);
            }
        }
        else if (type == BuffType.LOSEHPUP)
        {
            // LOSEHPUP shows only a state marker, so buffObj stays null and no sorting callback is
            // built.
            BattlePanel.GetInstance().InitState(BattleStateType.LOSEHPUP, target);
        }
        else if (type == BuffType.GOD)
        {
            buffObj = BattleManager.GetInstance().InitFx("god", target.transform.position + Vector3.up * 0, target.skeleton.GetComponent<MeshRenderer>().sortingOrder + 2);
        }
        //特效挂载
        if (buffObj)
        {
            // Parenting makes the visual follow the target as it moves.
            buffObj.transform.parent = target.transform;
            if (buffObj.GetComponent<ParticleSystem>())
            {
                var particle = buffObj.GetComponent<ParticleSystem>();
                // Applies the order to the root particle renderer and to every particle renderer
                // under it; GetComponentsInChildren also returns the root's own.
                SetOrderAct = (order) =>
                {
                    particle.GetComponent<Renderer>().sortingOrder = order;
                    var particles = buffObj.GetComponentsInChildren<ParticleSystem>();
                    for (int i = 0; i < particles.Length; ++i)
                    {
                        particles[i].GetComponent<Renderer>().sortingOrder = order;
                    }
                };
            }else if (buffObj.GetComponentInChildren<SpriteRenderer>())
            {
                // Only the first SpriteRenderer found is updated.
                SetOrderAct = (order) =>
                {
                    buffObj.GetComponentInChildren<SpriteRenderer>().sortingOrder = order;
                };
            }else if (buffObj.GetComponentInChildren<MeshRenderer>())
            {
                SetOrderAct = (order) =>
                {
                    var renderer = buffObj.GetComponentInChildren<MeshRenderer>();
                    renderer.sortingOrder = order;
                };
            }
        }
    }

    /// <summary>
    /// Returns true only after the duration has run out and Clear has already run, which tells the
    /// caller to drop this buff. The hit check comes before the expiry check, so a tick that falls
    /// due on the last frame still fires.
    /// </summary>
    public bool Update(float deltatime, int order)
    {
        timecounting -= deltatime;
        hitcounting += deltatime;
        if(SetOrderAct != null)
        {
            SetOrderAct(order);
        }
        // At most one hit per call, and subtracting 2 keeps the overflow: hitcounting 1.8 plus
        // deltatime 0.5 gives 2.3, one hit fires, and 0.3 carries over. A deltatime above 2 still
        // fires only once in that call.
        if(hitcounting >= 2)
        {
            hitcounting -= 2;
            if(hitAct != null)
            {
                hitAct();
            }
        }
        if(timecounting <= 0)
        {
            Clear();
            return true;
        }

        return false;
    }

    public void ClearBuffFx()
    {
        // Removes only the visual; recoverAct is not run, so the attribute change stays.
        // SetOrderAct is cleared so that Update stops writing to the destroyed renderers.
        if(buffObj != null)
        {
            UnityEngine.Object.Destroy(buffObj);
            SetOrderAct = null;
        }
    }
    //时间到，回调处理
    public void Clear()
    {
        // Runs the undo callback before destroying the visual; both steps check for null, so buffs
        // that have no visual or no callback still clear.
        if(recoverAct != null)
        {
            recoverAct();
        }
        if(buffObj != null)
        {
            UnityEngine.Object.Destroy(buffObj);
        }
    }

    //是否为负面buff
    public bool IsDebuff()
    {
        // Types not listed in either group fall through to false and count as beneficial.
        switch (this.bufftype)
        {
            case BuffType.HPUP:
            case BuffType.ATTUP:
            case BuffType.DEFUP:
            case BuffType.DEF2UP:
            case BuffType.SHIELD:
            case BuffType.GOD:
            case BuffType.INGOREDODGE:
            case BuffType.DMGUP:
            case BuffType.ATTSPEEDUP:
            case BuffType.CRITALUP:
            case BuffType.CRITALDMGUP:
            case BuffType.DODGEUP:
            case BuffType.SP:
            case BuffType.MORETARGER:
            case BuffType.STUNPER:
            case BuffType.ATTLOSEHP:
                return false;
            case BuffType.ATTDOWN:
            case BuffType.DEFDOWN:
            case BuffType.DEF2DOWN:
            case BuffType.LOSEHPUP:
            case BuffType.ATTSPEEDDOWN:
            case BuffType.RECOVERDOWN:
            case BuffType.POISON:
            case BuffType.BURN:
            case BuffType.MISS:
            case BuffType.STUN:
                return true;
        }
        return false;
    }
}
