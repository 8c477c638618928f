/*
 * Map markers for a country-fight screen. City and SpecialCity fill a UI component from a save
 * record, and FightRecordItem shows one entry of a fight-history list. Init must run before
 * Refresh, because Refresh uses the children and the tv button that Init stores. City shows level,
 * name and fire effects, while SpecialCity loads spine enemy figures and runs speech-bubble
 * coroutines on CountryFightPanel's mono. Choose and click events are passed on through the public
 * onchoose and onclick delegates.
 */
using UnityEngine;
using System;
using System.Collections;
using Spine;
using System.Collections.Generic;
using FairyGUI;

public class CityBase : GPanelBase
{

	/// <summary>
	/// Set by each constructor (0 in City, 1 in SpecialCity), and GetSave uses it to pick which
	/// save field is current.
	/// </summary>
	public int citytype = 0; //0普通1特殊
	/// <summary>
	/// Optional map marker; every visibility change null-checks it, and its c1 controller follows
	/// the city (0 when bad is zero, 1 otherwise, 2 for a shown special city).
	/// </summary>
	public GObject point;

	MonoComponent mono;

	public int tvIndex;
	public TVBtnG tvbtn;
	public Action onchoose;
	public Action onclick;

	public Vector2 centerpos;
	public Rect visrect;
	public float tempAngle;
	public float tempDistance;

	public CountrySpecialFightSave specialfightsave;
	public CountryFightSave fightsave;

	/// <summary>
	/// Returns fightsave only when citytype is 0 and specialfightsave for any other value, typed as
	/// object, so callers must cast by citytype.
	/// </summary>
	public object GetSave()
	{
		if (citytype == 0)
		{
			return fightsave;
		}
		else
		{
			return specialfightsave;
		}
	}
}

public class City:CityBase
{

	GameObject fx1;
	GameObject fx2;

	GObject nametext;
	GObject lvtext;

	public City()
	{
		citytype = 0;
	}

	public override void Init(GComponent c)
	{
		base.Init(c);
		tvbtn = UIManager.GetInstance().AddTvBtnG(c);
		tvbtn.tvonchoose = onChoose;
		gcom.onClick.Add(onClick);

		nametext = c.GetChild("nametext");
		lvtext = c.GetChild("lvtext");

		// Makes transition t0 invalidate batching every frame, so the animated children are
		// redrawn while it plays.
		c.GetTransition("t0").invalidateBatchingEveryFrame = true;
	}

	/// <summary>
	/// A null save hides the component and point and returns before any controller or text is
	/// touched.
	/// </summary>
	public void Refresh(CountryFightSave _save)
	{
		fightsave = _save;
		if (fightsave == null)
		{
			gcom.visible = false;
			if (point != null)
			{
				point.visible = false;
			}
			return;
		}
		gcom.visible = true;
		if (point != null)
		{
			point.visible = true;
		}



		// Range with int bounds excludes the maximum, so this picks one of the states 0 to 3 anew
		// on every refresh.
		SetControllerState("random", UnityEngine.Random.Range(0, 4));
		// Controller index is the configured icon number minus one, e.g. countryFightIcon 3 gives
		// 2; the same value picks the fire size below.
		int levelc = GameManager.localdata.GetCountryMineInfo(fightsave.lv).countryFightIcon - 1;
		SetControllerState("level", levelc);
		nametext.text = fightsave.GetAiInfo().name;
		lvtext.text = "" + fightsave.lv;


		if (fightsave.bad == 0)
		{
			SetControllerState("c1", 0);
			if (point != null)
				point.asCom.GetController("c1").selectedIndex = 0;
			//安然无恙

		}
		else
		{
			SetControllerState("c1", 1);
			if (point != null)
				point.asCom.GetController("c1").selectedIndex = 1;
			//烽火乱扰
			float fx_size = 12;
			// Levels 0-1 give 0.3, 2-3 give 0.6 and 4 gives 0.8; any other value logs an error and
			// keeps the starting size of 12.
			switch (levelc)
			{
				case 0:
				case 1:
					fx_size = 0.3f;
					break;
				case 2:
				case 3:
					fx_size = 0.6f;
					break;
				case 4:
					fx_size = 0.8f;
					break;
				default:
					Debug.LogError("数据不对了,来这里看看");
					break;
			}

			// Each refresh of a damaged city loads a new fire prefab, and the slot's old display
			// object is disposed before the new GoWrapper goes in.
			fx1 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("sgry/fx/fire03"));
			fx1.transform.localPosition = Vector2.zero;
			fx1.GetComponent<ParticleSystem>().startSize = fx_size;

			if (gcom.GetChild("fx1").displayObject != null)
			{
				gcom.GetChild("fx1").displayObject.Dispose();
			}
			gcom.GetChild("fx1").asGraph.SetNativeObject(new GoWrapper(fx1));

			fx2 = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("sgry/fx/fire03"));
			fx2.GetComponent<ParticleSystem>().startSize = fx_size;
			fx2.transform.localPosition = Vector2.zero;
			if (gcom.GetChild("fx2").displayObject != null)
			{
				gcom.GetChild("fx2").displayObject.Dispose();
			}

			gcom.GetChild("fx2").asGraph.SetNativeObject(new GoWrapper(fx2));
		}
	}

	/// <summary>
	/// Tv-button choose callback; it forwards to onchoose only if a caller has assigned it.
	/// </summary>
	void onChoose()
	{
		if (onchoose != null)
		{
			onchoose();
		}
	}

	void onClick()
	{
		if (onclick != null)
		{
			onclick();
		}
	}
}

public class SpecialCity : CityBase
{

	/// <summary>
	/// Both coroutines run on CountryFightPanel's mono, so StopAni must stop them through that same
	/// mono; attackCor1 is started only for type 3.
	/// </summary>
	Coroutine aniCor;
	Coroutine attackCor1;

	GObject talk1;
	GObject talk2;

	SkeletonAnimation sk1;
	SkeletonAnimation sk2;

	/// <summary>
	/// Variant numbers of the left and right figures; Attack builds animation names from them, so
	/// they must match the loaded prefabs.
	/// </summary>
	int roleIndex1;
	int roleIndex2;

	public SpecialCity()
	{
		citytype = 1;
	}

	public override void Init(GComponent c)
	{
		base.Init(c);
		tvbtn = UIManager.GetInstance().AddTvBtnG(c);
		tvbtn.tvonchoose = onChoose;
		gcom.onClick.Add(onClick);

		talk1 = c.GetChild("talk1");
		talk2 = c.GetChild("talk2");
	}

	void StopAni()
	{
		if (aniCor != null)
		{
			CountryFightPanel.GetInstance().mono.StopCoroutine(aniCor);
			aniCor = null;
		}
		if (attackCor1 != null)
		{
			CountryFightPanel.GetInstance().mono.StopCoroutine(attackCor1);
			attackCor1 = null;
		}
	}

	/// <summary>
	/// Stops old coroutines first so they don't drive the new figures; a null or damaged save (bad
	/// &gt; 0) hides the city. Animation only begins when StartAni is called.
	/// </summary>
	public void Refresh(CountrySpecialFightSave _save)
	{
		specialfightsave = _save;
		StopAni();
		if (specialfightsave == null || specialfightsave.bad > 0)
		{
			gcom.visible = false;
			if (point != null)
			{
				point.visible = false;
			}

			return;
		}

		gcom.visible = true;
		if (point != null)
		{
			point.visible = true;
			point.asCom.GetController("c1").selectedIndex = 2;


		}

		// c2 index is type minus one; a type 2 city outside position 4 overrides it to 3 below.
		SetControllerState("c2", specialfightsave.GetInfo().type - 1);
		talk1.visible = false;
		talk2.visible = false;

		// Type 1 shows two enemies of the same family, each with its own random variant, and sets
		// text on both bubbles.
		if (specialfightsave.GetInfo().type == 1)
		{
			ShowHuangjin(true, -1);
			ShowHuangjin(false, -1);
			talk1.text = "[color=#5B3007]此路是我开！[/color]";
			talk2.text = "[color=#5B3007]此树是我栽！[/color]";
		}
		else if (specialfightsave.GetInfo().type == 2)
		{
			// Type 2 shows one figure, on the left at position 4 and on the right elsewhere; only
			// talk1 gets text.
			if (specialfightsave.specialcityPositionID == 4)
			{
				ShowCaptine(true, -1);
			}
			else
			{
				ShowCaptine(false, -1);
				SetControllerState("c2", 3);
			}
			talk1.text = "[color=#5B3007]快把门打开！[/color]";

		}
		else
		{
			// Other types pick one family by coin flip, and the second figure reuses the first
			// one's variant through mustID.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				int roleindex = ShowHuangjin(true, -1);
				ShowHuangjin(false, roleindex);
			}
			else
			{
				int roleindex = ShowCaptine(false, -1);
				ShowCaptine(true, roleindex);
			}

			talk1.text = "[color=#5B3007]交出粮草！[/color]";
			talk2.text = "[color=#5B3007]交出粮草！[/color]";
		}

	}

	/// <summary>
	/// Returns at once if aniCor is running, so repeated calls never stack loops; nothing starts
	/// while isNew is true.
	/// </summary>
	public void StartAni()
	{

		if (aniCor != null)
		{
			return;
		}
		if (!specialfightsave.isNew)
		{
			if (specialfightsave.GetInfo().type == 1)
			{
				aniCor = CountryFightPanel.GetInstance().mono.StartCoroutine(TypeOneAni());
			}
			else if (specialfightsave.GetInfo().type == 2)
			{
				aniCor = CountryFightPanel.GetInstance().mono.StartCoroutine(TypeTwoAni());
			}
			else
			{
				//3
				attackCor1 = CountryFightPanel.GetInstance().mono.StartCoroutine(Attack());
				aniCor = CountryFightPanel.GetInstance().mono.StartCoroutine(TypeThreeAni());
			}
		}

	}

	public int ShowHuangjin(bool isLeft, int mustID)
	{
		if (isLeft)
		{
			return ShowEnemy("hero1", true, true, mustID);
		}
		else
		{
			return ShowEnemy("hero2", false, true, mustID);
		}
	}

	public int ShowCaptine(bool isLeft, int mustID)
	{
		if (isLeft)
		{
			return ShowEnemy("hero1", true, false, mustID);
		}
		else
		{
			return ShowEnemy("hero2", false, false, mustID);
		}

	}

	/// <summary>
	/// Disposes the slot's previous object, then loads path plus variant, e.g. family hero080 with
	/// variant 3 gives "sgry/hero0803". With mustID -1 a type 3 city draws 1 or 2 and other types
	/// draw 1 to 5; the chosen variant is returned.
	/// </summary>
	int ShowEnemy(string graphName, bool left, bool isHuangjin, int mustID)
	{

		if (gcom.GetChild(graphName).displayObject != null)
		{

			gcom.GetChild(graphName).displayObject.Dispose();
		}

		GameObject obj = null;
		string path = null;
		if (isHuangjin)
		{
			path = "sgry/hero080";
		}
		else
		{
			path = "sgry/hero050";
		}
		int roleIndex = 1;
		if (mustID == -1)
		{
			//随便给个级别
			if (specialfightsave.GetInfo().type == 3)
			{
				roleIndex = 1;
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					roleIndex = 2;
				}
			}
			else
			{
				roleIndex = UnityEngine.Random.Range(1, 6);
			}                       //1=>5
		}
		else
		{
			roleIndex = mustID;
		}
		if (left)
		{
			roleIndex1 = roleIndex;
			obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path + roleIndex1));
		}
		else
		{
			roleIndex2 = roleIndex;
			obj = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path + roleIndex2));
		}
		if (left)
		{
			sk1 = obj.GetComponentInChildren<SkeletonAnimation>();
			sk1.transform.localScale = new Vector3(50, 50, 50);
			gcom.GetChild(graphName).asGraph.SetNativeObject(new GoWrapper(sk1.gameObject));
		}
		else
		{

			sk2 = obj.GetComponentInChildren<SkeletonAnimation>();
			// The negative x scale mirrors the right figure so the two face each other.
			sk2.transform.localScale = new Vector3(-50, 50, 50);
			gcom.GetChild(graphName).asGraph.SetNativeObject(new GoWrapper(sk2.gameObject));
		}

		GameObject.Destroy(obj);

		if (left)
		{
			return roleIndex1;
		}
		else
		{
			return roleIndex2;
		}
	}

	/// <summary>
	/// Waits 2 or 2.5 s before each strike; if both skeletons exist it plays "attack1" + variant +
	/// "_1" once on each and queues a looping idle after that animation's duration.
	/// </summary>
	IEnumerator Attack()
	{
		while (true)
		{
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				yield return new WaitForSeconds(2.5f);
			}
			else
			{
				yield return new WaitForSeconds(2f);
			}
			if (sk1 && sk2)
			{
				sk1.state.SetAnimation(0, "attack1" + roleIndex1 + "_1", false);
				sk2.state.SetAnimation(0, "attack1" + roleIndex2 + "_1", false);
				sk1.state.AddAnimation(0, "idle", true, sk1.skeleton.data.FindAnimation("attack1" + roleIndex1 + "_1").duration);
				sk2.state.AddAnimation(0, "idle", true, sk2.skeleton.data.FindAnimation("attack1" + roleIndex2 + "_1").duration);
			}
		}
	}

	/// <summary>
	/// Shows talk1 for 1.5 s, then keeps it hidden for 10 or 6 s.
	/// </summary>
	IEnumerator TypeTwoAni()
	{
		while (true)
		{
			talk1.visible = true;
			yield return new WaitForSeconds(1.5f);
			talk1.visible = false;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				yield return new WaitForSeconds(10f);
			}
			else
			{
				yield return new WaitForSeconds(6f);
			}
		}
	}

	/// <summary>
	/// The opening 4 or 6 s pause is skipped while the panel isWatching; then talk1 shows 2 s,
	/// talk2 joins for 1 s, and talk2 stays 2 s after talk1 hides, before an 8 or 2 s gap.
	/// </summary>
	IEnumerator TypeOneAni()
	{
		while (true)
		{

			if (!CountryFightPanel.GetInstance().isWatching)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					yield return new WaitForSeconds(4);
				}
				else
				{
					yield return new WaitForSeconds(6f);
				}
			}
			talk1.visible = true;
			yield return new WaitForSeconds(2f);
			talk2.visible = true;
			yield return new WaitForSeconds(1f);
			talk1.visible = false;
			yield return new WaitForSeconds(2f);
			talk2.visible = false;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				yield return new WaitForSeconds(8f);
			}
			else
			{
				yield return new WaitForSeconds(2f);
			}
		}
	}

	/// <summary>
	/// Same opening pause rule with 2 or 4 s; one random bubble shows for 3 s, then both hide for
	/// 10 or 4 s.
	/// </summary>
	IEnumerator TypeThreeAni()
	{

		while (true)
		{
			if (!CountryFightPanel.GetInstance().isWatching)
			{
				if (UnityEngine.Random.Range(0, 2) == 0)
				{
					yield return new WaitForSeconds(2);
				}
				else
				{
					yield return new WaitForSeconds(4);
				}
			}

			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				talk1.visible = true;
			}
			else
			{
				talk2.visible = true;
			}
			yield return new WaitForSeconds(3);
			talk1.visible = false;
			talk2.visible = false;
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				yield return new WaitForSeconds(10);
			}
			else
			{
				yield return new WaitForSeconds(4);
			}
		}
	}

	void onChoose()
	{
		if (onchoose != null)
		{
			onchoose();
		}
	}

	void onClick()
	{
		if (onclick != null)
		{
			onclick();
		}
	}
}

public class FightRecordItem : GPanelBase
{
	public CountryFightRecordSave save;

	public int tvIndex;
	public TVBtnG tvbtn;
	public Action onchoose;
	public Action onclick;

	GObject nametext;
	GObject timetext;
	GObject robText;
	GObject fightpower;
	public FightRecordItem()
	{
	}

	public override void Init(GComponent c)
	{
		base.Init(c);
		tvbtn = UIManager.GetInstance().AddTvBtnG(c);
		tvbtn.tvonchoose = onChoose;
		gcom.onClick.Add(onClick);

		nametext = c.GetChild("nametext");
		timetext = c.GetChild("timetext");
		robText = c.GetChild("robText");
		fightpower = c.GetChild("fightpower");
	}

	/// <summary>
	/// Fills power, name and hero icon from the save's AI info.
	/// </summary>
	public void Refresh(CountryFightRecordSave _save)
	{
		save = _save;
		fightpower.text = "" + save.GetAiInfo().GetFightPower() + "";
		nametext.text = save.GetAiInfo().name;
		gcom.GetChild("heroicon").icon = "ui://Lib/" + save.GetAiInfo().GetBestHero().icon;
		// Time buckets: up to one minute shows 1 minute; under 60 whole minutes; under 1440 whole
		// hours, e.g. 150 minutes gives 2; else days, e.g. 3000 gives 2.
		TimeSpan ts = DateTime.Now - save.fightTime;
		if (ts.TotalMinutes <= 1)
		{
			timetext.text = "1分钟前";
		}
		else if (ts.TotalMinutes < 60)
		{
			timetext.text = (int)ts.TotalMinutes + "分钟前";
		}
		else if (ts.TotalMinutes < 1440)
		{
			timetext.text = (int)ts.TotalMinutes / 60 + "小时前";
		}
		else
		{
			timetext.text = (int)ts.TotalMinutes / 1440 + "天前";
		}

		robText.text = GameManager.GetInstance().GetPictrue(RewardType.Coin) + "X" + save.robbedCoin
			+ " " + GameManager.GetInstance().GetPictrue(RewardType.Power) + "X" + save.robbedPower;
		// The new controller is only set to 1 here and never set back to 0.
		SetControllerState("c1", save.recordType);

		if (save.isNew)
		{
			SetControllerState("new", 1);
		}
	}
	/// <summary>
	/// Resets every list child to 477x104, then makes this item 117 high and the list taller when
	/// its c1 state is 1.
	/// </summary>
	void onChoose()
	{
		for (var i = 0; i < CountryHistoryPanel.GetInstance().listui.GetChildren().Length; i++)
		{
			CountryHistoryPanel.GetInstance().listui.GetChildAt(i).size = new Vector2(477, 104);
		}

		bool background = false;
		// Treated as background when the item is among the last two buttons (count 10: index 8 or
		// 9) or backID is not -1; the panel's chooseItem is then called instead of onchoose.
		if (tvIndex > CountryHistoryPanel.GetInstance().btns.Count - 3 || CountryHistoryPanel.GetInstance().backID != -1)
		{
			background = true;
		}
		if (GetControllerIndex("c1") == 1)
		{
			gcom.size = new Vector2(477, 117);
			CountryHistoryPanel.GetInstance().listui.size = new Vector2(499, 431);
		}
		else
		{
			gcom.size = new Vector2(477, 104);
			CountryHistoryPanel.GetInstance().listui.size = new Vector2(499, 416);
		}
		if (!background)
		{
			if (onchoose != null)
			{
				onchoose();
			}
		}
		else
		{
			CountryHistoryPanel.GetInstance().chooseItem(this, false);
		}
	}

	void onClick()
	{
		if (onclick != null)
		{
			onclick();
		}
	}
}
