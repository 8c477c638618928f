/*
 * Runs one soldier unit that fights alongside a hero leader. Init places it in formation beside
 * the leader and sets its stats and attack reach. Update runs each frame: while fighting it picks
 * a target, moves and attacks; before or between fights it walks back to formation; after the
 * battle ends, backup soldiers walk off screen. Hits and deaths are reported to the leader, which
 * also holds the soldier in its soldierlist until Die removes it. Except in guide battles, Start
 * creates an hp bar on the battle panel that tracks the soldier.
 */
using UnityEngine;
using Spine;
using FairyGUI;

public class Soldier : Role
{
	public Hero leader;
	public int id;
	SoldierInfo info;
	float speed;

	public override void Start()
	{
		base.Start();

		skeleton.transform.localScale = Vector3.one * 1.0f;

		// Guide battles get a fixed 200 hp and no hp bar, so hpslider stays null there; every
		// later use of it checks for null.
		if (BattleManager.GetInstance().battletype == BattleType.GUIDE)
		{
			attribute.hp = 200;
		}
		else
		{
			if (teamtype == TeamType.SELF)
			{
				hpslider = UIPackage.CreateObject("battle", "hp03").asProgress;
			}
			else
			{
				hpslider = UIPackage.CreateObject("battle", "hp04").asProgress;
			}
			// The bar goes in at child index 0 and stays hidden until loseHp shows it on the first
			// hit.
			BattlePanel.GetInstance().gcom.AddChildAt(hpslider,0);
			hpslider.visible = false;
		}
	}

	/// <summary>
	/// The leader must be set before GetSoldierPos, which reads the leader's position and flip, and
	/// info must be loaded before RefreshCheckDis reads its type. speed keeps the base value that
	/// Update restores after any boost.
	/// </summary>
	public void Init(
		int initid, 
		int soldierid, 
		int h, int a, int d, int d2, float s,
		Hero l)
	{
		id = initid;
		info = GameManager.localdata.GetSoldierInfo(soldierid);
		leader = l;
		teamtype = leader.teamtype;
		transform.position = GetSoldierPos(false);
		InitTrans();
		attribute.Init(h, a, d, d2, s, 2.5f);
		speed = s;
		closeDis = 1.0f;
		RefreshCheckDis(l);
	}

	/// <summary>
	/// Picks a random reach per soldier. Sword and horse get 0.6 to 1.0, spear 1.0 to 1.5, and
	/// ranged soldiers get their leader's reach plus 0.5 to 0.8. A melee leader with ranged
	/// soldiers logs a warning and falls back to 5.
	/// </summary>
	public void RefreshCheckDis(Hero l)
	{
		switch(info.type)
		{
		case SoldierType.SWORD:
		case SoldierType.HORSE:
			checkAttDis = 0.8f + Random.Range(-0.2f, 0.2f);
			break;
		case SoldierType.SPEAR:
			checkAttDis = 1.2f + Random.Range(-0.2f, 0.3f); 
			break;
		case SoldierType.BOW:
		case SoldierType.MAGIC:
			if (l.info.fighttype == FightType.BOW || l.info.fighttype == FightType.MAGIC)
			{
				checkAttDis = l.checkAttDis + Random.Range(0.5f, 0.8f); 
			}
			else
			{
				Debug.LogWarning("近战英雄配了远程兵种 确定是这样吗");
				checkAttDis = 5.0f;
			}

			break;
		}
	}

	public override void Update()
	{
		base.Update();

		if (hpslider != null && hpslider.displayObject.gameObject)
		{
			hpslider.position = UIControlG.GetInstance().BattleToUIPoint(
				transform.FindChild("hp").position, BattlePanel.GetInstance().gcom);
		}

		if (BattleManager.GetInstance().battleprogress == BattleProgress.FIGHTING)
		{
			if (attribute.hp <= 0)
				return;			
			

			CheckBuffState();
			// CheckBuffState can kill the soldier, so hp is checked again.
			if (attribute.hp <= 0)
				return;

			if(attribute.Stun)
			{
				// Stun freezes the animation; the else branch restores it once the stun ends.
				skeleton.timeScale = 0.0f;
				return;
			}
			else
			{
				if(skeleton.timeScale == 0.0f)
					skeleton.timeScale = 1.0f;
			}

			if (IsUsingSkill())
				return;

			// A ranged soldier already in position, with its attack cooled down and its target
			// still moving, does not move; only the BOW and MAGIC branch reads this flag.
			bool ignoreMoveCheck = false;
			if (InPositon && target && !target.InPositon && cdCounting >= attribute.GetAttCD())
				ignoreMoveCheck = true;

			if (target && target.attribute.hp > 0)
			{
				if (target.InPositon)
				{
					// The speed rises by 0.3 when the target has settled and its leader is
					// fighting in position, or when it has no leader.
					if (target.GetLeader() == null || (target.GetLeader().fighting && target.GetLeader().InPositon))
						attribute.speed = speed + 0.3f;
					else
						attribute.speed = speed;
				}
				else
					attribute.speed = speed;

				bool inPosition = false;
				bool heroTarget = (target.GetLeader().targetHero == GetLeader());
				switch (info.type)
				{
				case SoldierType.BOW:
				case SoldierType.MAGIC:
					if (ignoreMoveCheck)
						inPosition = true;
					else
						inPosition = MoveToTarget(target.transform.position, 0.0f);
					break;
				case SoldierType.SWORD:
				case SoldierType.SPEAR:
				case SoldierType.HORSE:
					// A melee soldier takes a flank spot from GetClosePos unless the target is
					// already fighting it, the two leaders target each other, or its own leader is
					// dead. In those cases it walks straight at the target.
					if (target.target != this && !heroTarget && GetLeader().attribute.hp > 0)
					{
						inPosition = MoveToTarget(target.GetClosePos(this), 0.2f);
					}
					else
						inPosition = MoveToTarget(target.transform.position, 0.0f);
					break;
				}
				if (inPosition)
				{
					FaceToTarget();
					switch (info.type)
					{
					case SoldierType.BOW:
						if (TargetIsClose())
						{
                            CheckAttack(specialanim);
						}
						else
						{
							CheckAttack(attanim);
						}
						break;
					case SoldierType.SWORD:
					case SoldierType.SPEAR:
					case SoldierType.HORSE:
					case SoldierType.MAGIC:
						CheckAttack(attanim);
						break;
					}
				}
			}
			else
			{
				attribute.speed = speed;
				CheckChangeTarget();
			}

		} 
		else if (BattleManager.GetInstance().battleprogress != BattleProgress.END)
		{		
			if (attribute.hp > 0)
			{
				if (leader && leader.transform && leader.attribute.GetHpPercent() > 0)
				{
					bool inPosition = MoveToTarget(GetSoldierPos(true), 0.0f);
					if (inPosition)
					{
						if (win)
							SetAniamtion("victory", false, true);
						else
                            SetAniamtion(idleanim, false, true);
					}
				}
				else
				{
					if (win)
						SetAniamtion("victory", false, true);
					else
                        SetAniamtion(idleanim, false, true);
				}
			}
		}
		else if (backup)
		{
			attribute.speed = speed;
			SetTargetDis(0.2f);
			if (teamtype == TeamType.SELF)
				MoveToTarget(new Vector3(-10.0f, transform.position.y, 0.0f), 0.1f);
			else
				MoveToTarget(new Vector3(10.0f, transform.position.y, 0.0f), 0.1f);
		}
	}
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
	public void CheckChangeTarget()
	{
		// The leader's target is used when the leader has one and is not in a skill, has several
		// targets, or is fighting. Otherwise the nearest enemy is used. If neither applies, the
		// soldier returns to formation while the leader lives.
		if (leader.targetHero && (!leader.IsUsingSkill() || leader.targetherocount > 1 || leader.fighting))
		{
			target = leader.GetSelfTarget(this);
			if (target)
			{
				SetTargetDis(checkAttDis);
			}
			else
			{
				target = BattleManager.GetInstance().GetCloseTarget(this);
				if (target)
				{
					SetTargetDis(checkAttDis);
				}
			}
		}
		else
		{
			if (leader.attribute.GetHpPercent() > 0.0f)
			{
				MoveToTarget(GetSoldierPos(false), 0.0f);
			}
			else
			{
				target = leader.GetSelfTarget(this);
				if (target)
				{
					SetTargetDis(checkAttDis);
				}
				else
				{
					target = BattleManager.GetInstance().GetCloseTarget(this);
					if (target)
					{
					    SetTargetDis(checkAttDis);
					}
				}
			}
		}
	}

	public override void Attack()
	{
		base.Attack();
        if (target)
		{
			AudioManager.GetInstance().PlaySound("battle/" + info.RandAttackSound());

			if (info.type == SoldierType.BOW || info.type == SoldierType.MAGIC)
			{
				// A close target is hit directly. A far target gets a projectile that starts 0.2
				// toward it and 0.5 up, unless the weapon is "0".
				if (TargetIsClose())
				{
					#region 弓兵 远的时候射箭 近的打出去
					target.loseHp(this, null);
					#endregion
				}
				else
				{
					#region 远程武器 出生位置和目标不一样
					if (info.weapon != "0")
					{
						Vector3 initPos = transform.position +
							new Vector3(0.2f * (target.transform.position.x > transform.position.x ? 1 : -1), 0.5f);
						Weapon weapon = BattleManager.GetInstance().InitWeapon(info.weapon, initPos);
						weapon.Init(target, null, this, null);
					}
					else
					{
						target.loseHp(this, null);
					}
					#endregion
				}
			}
			else
			{
				target.loseHp(this, null);
			}
		}
		else
		{
			// With no target, it picks one and retries, so base.Attack runs a second time.
			CheckChangeTarget();
			if (target)
				Attack();
		}
	}
	Vector3 GetSoldierPos(bool win)
	{
		bool leftSide = !leader.skeleton.skeleton.flipX;
		// Integer division pairs the ids into rows. id 1 gives (-0.3, 0.2), id 2 gives (-0.55,
		// -0.1), id 3 gives (-0.8, 0.2) and id 4 gives (-1.05, -0.1). A win shifts x by a further
		// -0.3, and x is mirrored when the leader is flipped.
		Vector3 dis =
			new Vector2(
				-0.3f - (id - 1) / 2 * 0.5f - (id - 1) % 2 * 0.25f - (win ? 0.3f : 0.0f),
				0.2f - (id - 1) % 2 * 0.3f);
		return
			leader.transform.position +
			new Vector3(dis.x * (leftSide ? 1 : -1), dis.y);
	}

    public override Vector3 GetClosePos(Role h)
    {
		bool leftSide = false;
		// An odd index picks the left side; a leader not in the list gives IndexOf -1, and -1 % 2
		// is -1, so it also picks the left. The offset of 0.6 is mirrored for the SELF team.
		if (leader.attackmeherolist.IndexOf(h.GetLeader()) % 2 != 0)
		{
			leftSide = true;
		}

		if (TeamType.SELF != teamtype)
		{
			if (leftSide)
				return transform.position + Vector3.right * 0.6f;
			else
				return transform.position + Vector3.left * 0.6f;
		}
		else
		{
			if (leftSide)
				return transform.position + Vector3.left * 0.6f;
			else
				return transform.position + Vector3.right * 0.6f;
		}
    }

	public override bool loseHp(Role attacker, SkillInfo skill)
	{
		// A soldier that is already dead reports true and takes no more damage or leader notice.
		if (attribute.hp <= 0)
			return true;

		if (hpslider != null && !hpslider.visible)
			hpslider.visible = true;

		leader.SoldierBeHit();

		return base.loseHp(attacker, skill);
	}

	public override bool loseHp(int value, Role attacker)
	{
		return base.loseHp(value, attacker);
	}

	public override bool checkDead(HeroInfo attackerinfo)
	{
		base.checkDead(attackerinfo);

		// On death it hides the bar, plays a sound and lets the leader check whether every soldier
		// has fallen; otherwise the bar shows the hp percentage.
		if (attribute.hp <= 0)
		{
			if (hpslider != null)
				hpslider.visible = false;

			AudioManager.GetInstance().PlaySound("battle/" + info.RandDeadSound());

			leader.CheckAllDead();

			return true;
		}
		else
		{
			if (hpslider != null)
			{
				hpslider.value = attribute.GetHpPercent();
			}
		}
		return false;
	}

	public override Hero GetLeader()
	{
		return leader;
	}

	public override void Die()
	{
		base.Die();
		if (leader)
		{
			// The soldier leaves the leader's list before Dispose, so the leader no longer
			// iterates over it.
			leader.soldierlist.Remove(this);
		}
		Dispose();
	}
}
