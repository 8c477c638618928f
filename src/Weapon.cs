/*
 * Moves a battle projectile or delayed effect toward its target and deals damage when it arrives.
 * Init records the attacker, skill and targets, and then, depending on WeaponType, computes a
 * launch angle and speeds for arcs, aims a straight or line shot, or starts a timer. While canMove
 * is true, FixedUpdate drives one of three movement routines. Each routine ends by calling Attack,
 * which sends damage through BattleManager or the role's loseHp, and then Dispose, which
 * unregisters the weapon from BattleManager.weaponlist and destroys it, after a fade for bows.
 * STRAIGHT shots deal damage only on trigger contact and are disposed near the arena edge.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Object = UnityEngine.Object;

public class Weapon : MonoBehaviour
{
    public string destroyFx;
    public string hitSound;
    public int attacklimit;

    /// <summary>
    /// Dispose clears this, and FixedUpdate moves nothing once it is false.
    /// </summary>
    private bool canMove = true;
    /// <summary>
    /// Flight duration for arcs, which Init recomputes unless the angle ends at 90, and the wait
    /// length for TIME and TIMEBIG.
    /// </summary>
    public float time = 3;
    public float g = -9.8f;
    /// <summary>
    /// Seconds flown so far; CurveUpdate adds fixedDeltaTime to it every step and uses it for both
    /// gravity and the remaining flight time.
    /// </summary>
    private float dTime;
    public float lineSpeed = 0.15f;//弯月速度
    private Vector3 speed;//速度
    private Vector3 Gravity;//重力
    private float speedX, speedY;//速度
    //轨迹拋出角度，数值越大到达顶点的时间越长，射程距离越远
    public int deg = 0;
    public WeaponType type;
    private Role truattacker;
    private SkillInfo skill;

    /// <summary>
    /// Built in Awake and called by Start and LineUpdate, so the render order follows the weapon's
    /// height.
    /// </summary>
    private System.Action<int> SetOrderAct;

    private Attribute attribute = new Attribute();

    private Vector3 targetpos;
    //目标代理
    private Role targetrole;
    /// <summary>
    /// Roles handed to SkillAttack; Init either adds the single target or replaces the whole list
    /// with the one passed in.
    /// </summary>
    private List<Role> targetrolelist = new List<Role>();

    private void Awake()
    {
        // Every particle renderer on the root and its children, the first child sprite and the
        // first child mesh all get the same order, so the parts of the weapon draw as one layer.
        SetOrderAct = delegate (int order) {
            if (transform.GetComponentInChildren<ParticleSystem>())
            {
                //如果武器有粒子系统,则将武器的粒子系统加入排序
                ParticleSystem ps = transform.GetComponent<ParticleSystem>();
                if(ps)
                {
                    ps.GetComponent<Renderer>().sortingOrder = order;
                }
                ParticleSystem[] pss = transform.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < pss.Length; ++i)
                {
                    pss[i].GetComponent<Renderer>().sortingOrder = order;
                }
            }

            if (transform.GetComponentInChildren<SpriteRenderer>())
            {
                //如果精灵组件存在,则设置精灵层级
                transform.GetComponentInChildren<SpriteRenderer>().sortingOrder = order;
            }

            if (transform.GetComponentInChildren<MeshRenderer>())
            {
                MeshRenderer mr = transform.GetComponentInChildren<MeshRenderer>();
                mr.sortingOrder = order;
            }
        };
    }

    private void Start()
    {


      if (SetOrderAct != null)
      {
        // Lower positions draw in front: y = 0 gives ceil(-50 * -4) + 6 = 206, and y = 1 gives
        // 202.
        SetOrderAct(Mathf.CeilToInt((transform.position.y - 50) * -4) + 6);
      }
    }

    /// <summary>
    /// Movement and Attack read the attacker, skill and target stored here.
    /// </summary>
    public void Init(Role target, List<Role> targetlist, Role attacker, SkillInfo s)
    {
        truattacker = attacker;
        attribute = attacker.attribute;

        skill = s;

        targetrole = target;
        if (target != null)
        {
            targetrolelist.Add(target);
            // Arcs aim 0.2 above the target's pivot; BALL replaces this with the raw position
            // below.
            targetpos = target.transform.position +  Vector3.up * 0.2f;
        }

        if (targetlist != null)
        {
            // A non-null targetlist replaces the list built above, so the single target is in it
            // only if the caller included it.
            targetrolelist = targetlist;
        }

        switch (type)
        {
            case WeaponType.BALL:
                //直线型直接朝目标飞行
                targetpos = target.transform.position;
                // Points the weapon's up axis at the target while keeping its forward axis.
                transform.rotation = Quaternion.LookRotation(transform.forward, targetpos - transform.position);
                break;
            case WeaponType.BOW:
                //提升判定
                CheckDegree();
                if (deg == 90)
                {
                    //抛物线处理（提升判定）
                    speedX = 0;
                    // Vertical fallback: fixed upward speed of 3 when launching from above the
                    // target and 7 from below; `time` keeps its current value.
                    speedY = transform.position.y > targetpos.y ? 3 : 7;
                }
                else
                {
                    //抛物线处理（提升判定）
                    speedX = Mathf.Sqrt(Mathf.Abs(g) * Mathf.Pow(targetpos.x - transform.position.x, 2) / (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) * Mathf.Abs(targetpos.x - transform.position.x))));
                    // speedX above solves the arc for a launch at deg: vx² = |g|·dx² / (2·(y0 − yt
                    // + tan(deg)·|dx|)); with equal heights, dx = 4, deg = 45 and g = -9.8, vx² =
                    // 19.6, so vx ≈ 4.43 and the vertical speed is also ≈ 4.43.
                    speedY = Mathf.Abs(Mathf.Tan(deg * Mathf.Deg2Rad) * speedX);
                    if (targetpos.x - transform.position.x < 0)
                    {
                        // The square root is never negative, so the sign of the horizontal speed
                        // is taken from the side the target is on.
                        speedX *= -1;
                    }
                    // Flight time is horizontal distance over horizontal speed; in the example
                    // above, 4 / 4.43 ≈ 0.9 s.
                    time = (targetpos.x - transform.position.x) / speedX;
                }
                speed = new Vector3((targetpos.x - transform.position.x) / time * 3, ((targetpos.y - transform.position.y) / time - 0.5f * g * time) / 3, (targetpos.z - transform.position.z) / time);
                break;
            
            // Unlike BOW, a negative arc term first resets deg to 60, and CheckDegree then raises
            // it from there.
            case WeaponType.BOW2:
            {
                //提升判定
                if (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) *
                  Mathf.Abs(targetpos.x - transform.position.x)) < 0)
                {
                    deg = 60;
                    CheckDegree();
                }
                if (deg == 90)
                {
                    //抛物线处理（提升判定）
                    speedX = 0;
                    speedY = transform.position.y > targetpos.y ? 3 : 7;
                }
                else
                {
                    //抛物线处理（提升判定）
                    speedX = Mathf.Sqrt(Mathf.Abs(g) * Mathf.Pow(targetpos.x - transform.position.x, 2) / (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) * Mathf.Abs(targetpos.x - transform.position.x))));
                    speedY = Mathf.Abs(Mathf.Tan(deg * Mathf.Deg2Rad) * speedX);
                    if (targetpos.x - transform.position.x < 0)
                    {
                        speedX *= -1;
                    }
                    time = (targetpos.x - transform.position.x) / speedX;
                }

                break;
            }

            case WeaponType.STONE:
                //提升判定
                CheckDegree();
            
                if (deg == 90)
                {
                    //抛物线处理（提升判定）
                    speedX = 0;
                    speedY = transform.position.y > targetpos.y ? 3 : 7;
                }
                else
                {
                    //抛物线处理（水平方向类似匀速运动）
                    speedX = Mathf.Sqrt(Mathf.Abs(g) * Mathf.Pow(targetpos.x - transform.position.x, 2) / (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) * Mathf.Abs(targetpos.x - transform.position.x))));
                    speedY = Mathf.Abs(Mathf.Tan(deg * Mathf.Deg2Rad) * speedX);
                    if (targetpos.x - transform.position.x < 0)//判断方向
                    {
                        speedX *= -1;
                    }
                    time = (targetpos.x - transform.position.x) / speedX;
                    
                }
                speed = new Vector3((targetpos.x - transform.position.x) / time * 3,
                    ((targetpos.y - transform.position.y) / time - 0.5f * g * time) / 3,
                    (targetpos.z - transform.position.z) / time);
                break;
            case WeaponType.LINE:
                break;
            // Facing comes from the attacker's skeleton flipX: unflipped shots fly to x = 7,
            // flipped ones to x = -7, both at the launch height.
            case WeaponType.STRAIGHT:
                //固定战斗区域的左右两个终点作为飞行目标
                if (truattacker.skeleton.skeleton.flipX==false)
                    targetpos = new Vector3(7, transform.position.y);
                else
                    targetpos = new Vector3(-7, transform.position.y);
                break;
            case WeaponType.TIME:
            case WeaponType.TIMEBIG:
                // TIME and TIMEBIG never move; waitAttack counts down `time` and then attacks.
                StartCoroutine(waitAttack());
                break;
        }

        // Mirrors the weapon to face the target; a target at the same x counts as being on the
        // left.
        if (targetpos.x > transform.position.x)
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }

        // Gravity starts at zero, and CurveUpdate rebuilds it from dTime each step.
        Gravity = Vector3.zero;
    }
    /// <summary>
    /// The arc formula in Init needs y0 − yt + tan(deg)·|dx| to be positive, or its square root
    /// gets a negative argument. This raises deg to 80, then 85, then 90, which Init treats as a
    /// vertical launch. Example: from y = 0 to a target at y = 3 with dx = 1, deg = 0 gives 2·(−3)
    /// &lt; 0, while 80 gives 2·(−3 + 5.67) ≈ 5.3, so deg stays 80.
    /// </summary>
    private void CheckDegree()
    {
        if (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) *
          Mathf.Abs(targetpos.x - transform.position.x)) < 0)
        {
            deg = 80;
            if (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) *
              Mathf.Abs(targetpos.x - transform.position.x)) < 0)
            {
                deg = 85;
                if (2 * (transform.position.y - targetpos.y + Mathf.Tan(deg * Mathf.Deg2Rad) *
                  Mathf.Abs(targetpos.x - transform.position.x)) < 0)
                {
                    deg = 90;
                }
            }
        }
    }
    private void FixedUpdate()
    {
        if (!canMove)
            return;
        // TIME and TIMEBIG have no case here because their coroutine drives them; BIGBALL moves
        // like a line shot.
        switch (type)
        {
            case WeaponType.BOW:
            case WeaponType.STONE:
            case WeaponType.BOW2:
                CurveUpdate();
                break;
            case WeaponType.LINE:
            case WeaponType.BIGBALL:
            case WeaponType.BALL:
                LineUpdate();
                break;
            case WeaponType.STRAIGHT:
                StraightUpdate();
                break;
        }
    }

    /// <summary>
    /// 抛物线
    /// </summary>
    private void CurveUpdate()
    {
        // dTime is advanced in this same expression before it is used, so the falling speed
        // g·dTime grows every step.
        Gravity.y = g * (dTime += Time.fixedDeltaTime);//重力
        Vector3 step = Vector3.zero;

        switch (type)
        {
            case WeaponType.BOW:
            case WeaponType.STONE:
            case WeaponType.BOW2:
            {
                if (targetrole != null)
                {
                    //动态修改目标位置
                    targetpos = targetrole.transform.position + Vector3.up * 0.2f;
                }

                // Horizontal speed is recomputed each step as remaining x distance over remaining
                // flight time, so the arc keeps homing on a moving target; for example, 2 units
                // left with 0.5 s remaining gives 4 units per second.
                speedX = (targetpos.x - transform.position.x) / (time - dTime);
                step = (new Vector3(speedX, speedY, 0) + Gravity) * Time.fixedDeltaTime;
                break;
            }

            default:
            {
                step = speed * Time.fixedDeltaTime + Gravity * Time.fixedDeltaTime;
                break;
            }
        }

        // Hits as soon as the target is at or behind the projectile along its x direction; a step
        // with x = 0 is handled like leftward motion.
        if (targetrole != null)
        {
            if (step.x > 0)
            {
                if (targetrole.transform.position.x <= transform.position.x)
                {
                    Attack();
                    Dispose();
                    return;
                }
            }
            else
            {
                if (targetrole.transform.position.x >= transform.position.x)
                {
                   Attack();
                    Dispose();
                       return;
                }
               
            }
        }

    

        transform.position += step;
        // Turns the weapon's up axis along the step, so the sprite follows the arc.
        transform.rotation = Quaternion.LookRotation(transform.forward, step);

        // Distance is measured in x and y only; the flight also ends once the weapon has dropped
        // more than 0.2 below the target while descending.
        if (Vector2.Distance(transform.position, targetpos) <= 0.1f || (transform.position.y - targetpos.y < -0.2f && step.y <= 0))
        {
            Attack();
            Dispose();
        }
    }

    /// <summary>
    /// 等待一段时间后产生攻击
    /// </summary>
    /// <returns></returns>
    private IEnumerator waitAttack()
    {
        float waitcounting = 0f;

        while (waitcounting < time)
        {
            yield return new WaitForFixedUpdate();
            // Adds Time.deltaTime after each physics step until the total reaches `time`; the
            // object is disposed 2 s after the hit.
            waitcounting += Time.deltaTime;
        }

        Attack();

        yield return new WaitForSeconds(2f);
        Dispose();
    }

    private void LineUpdate()
    {
        if (SetOrderAct != null)
        {
            // Re-sorted every step because line shots change height as they fly.
            SetOrderAct(Mathf.CeilToInt((transform.position.y - 50) * -4) + 6);
        }

        // Moves a fixed lineSpeed per physics step toward a point that stays where Init set it; at
        // 0.15 and 50 steps per second that is 7.5 units per second.
        Vector3 step = (targetpos - transform.position).normalized * lineSpeed;
        transform.position += step;

        // With the default lineSpeed of 0.15, the 0.2 arrival radius is wider than one step.
        if (Vector2.Distance(transform.position, targetpos) <= 0.2f)
        {
            Attack();
            Dispose();
        }
    }
    private void StraightUpdate()
    {
        // No Attack call here: damage comes only from trigger contact, and the shot is disposed
        // within 0.5 of the edge point.
        transform.position += (targetpos - transform.position).normalized * 0.15f;
        if (Vector2.Distance(transform.position, targetpos) <= 0.5f)
        {
            Dispose();
        }
    }

    private void Attack()
    {
        BattleManager battleManager = BattleManager.GetInstance();
        switch (type)
        {
            case WeaponType.BOW:
            case WeaponType.LINE:
            case WeaponType.BOW2:
            case WeaponType.TIME:
            case WeaponType.TIMEBIG:
            case WeaponType.BALL:
                {
                    if (skill != null)
                    {
                        battleManager.SkillAttack(truattacker, skill, targetrolelist);
                    }
                    else
                    {
                        // Without a skill only the primary target takes damage, and the null skill
                        // is passed through to loseHp.
                        targetrole.loseHp(truattacker, skill);
                    }
                }
                break;
            case WeaponType.STONE:
                {
                    // Splash damage hits every role BattleManager finds within 0.5 of the impact,
                    // capped at attacklimit when it is non-zero.
                    List<Role> list = battleManager.GetRangeTarget(transform.position, truattacker, 0.5f);

                    for (int i = 0; i < list.Count; i++)
                    {
                        if (attacklimit == 0 || i < attacklimit)
                        {
                            list[i].loseHp(truattacker, skill);
                        }
                    }

                    // The primary target is hit on its own only when it is missing from the splash
                    // list; if it is in the list but past the attacklimit cut-off, it is not hit.
                    if (!list.Contains(targetrole))
                    {
                        targetrole.loseHp(truattacker, skill);
                    }
                }
                break;
          // Deals damage only through a skill; without one, nothing is hit.
          case WeaponType.BIGBALL:
            {
              if (skill != null)
              {
                battleManager.SkillAttack(truattacker, skill, targetrolelist);
              }

              break;
            }
        }

        // The sound and the destroy effect play for every weapon type, at the impact point.
        if (hitSound != string.Empty)
        {
          AudioManager.GetInstance().PlaySound("battle/weapon/" + hitSound);
        }

        if (destroyFx != string.Empty)
        {
            battleManager.InitFx(destroyFx, transform.position, 1000);
        }
    }

    public void Dispose()
    {
        // Cleared first so FixedUpdate stops moving the weapon while BOW and BOW2 linger.
        canMove = false;
        BattleManager battleManager = BattleManager.GetInstance();
        // The weapon leaves BattleManager's list at once, even when the object is destroyed later.
        battleManager.weaponlist.Remove(this);

      if (type == WeaponType.BOW || type == WeaponType.BOW2)
      {
        StartCoroutine(waitDispose());
      }
      else
      {
        Destroy(gameObject);
      }
    }

    private IEnumerator waitDispose()
    {
      ParticleSystem particleSystem = GetComponentInChildren<ParticleSystem>();
      if (particleSystem)
      {
        // Removing the particle component stops the trail while the sprite stays visible.
        Destroy(particleSystem);
      }

      //等一段时间再删除,否则碰撞失效
      SpriteRenderer s_r = GetComponentInChildren<SpriteRenderer>();

      if (s_r)
      {
        //等持久时间再淡出
        yield return new WaitForSeconds(0.5f);
        //淡出和删除物体
        while (s_r.color.a > 0)
        {
          // Alpha drops by Time.deltaTime after each physics step until it reaches zero; without a
          // sprite, the object is destroyed at once.
          s_r.color = new Color(s_r.color.r, s_r.color.g, s_r.color.b, s_r.color.a - Time.deltaTime);
          yield return new WaitForFixedUpdate();
        }
      }

      Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D c)
    {
        if (type == WeaponType.STRAIGHT)
        {
            // Ignores contacts that happen before Init has set the attacker.
            if (truattacker == null)
                return;
            // Only colliders that BattleManager maps to a Hero on another team count.
            Hero h = BattleManager.GetInstance().GetHeroByTrans(c.transform);
            if (h != null)
            {
                if (h.teamtype != truattacker.teamtype)
                {
                    if (skill != null)
                    {
                        // The hero and all of its soldiers share the skill hit; without a skill
                        // only the hero loses HP.
                        List<Role> list = new List<Role>();
                        list.Add(h);
                        for (int i = 0; i < h.soldierlist.Count; i++)
                        {
                            list.Add(h.soldierlist[i]);
                        }
                        BattleManager.GetInstance().SkillAttack(truattacker, skill, list);
                    }
                    else
                    {
                        h.loseHp(truattacker, skill);
                    }
                }
            }
        }
    }
}
