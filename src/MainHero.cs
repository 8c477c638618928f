/*
 * MainHero puts a Spine skeleton into a FairyGUI GGraph so a hero can stand or walk inside the
 * main menu UI. One Init swaps the skeleton into an existing graph and leaves it idling. The other
 * builds a new graph, adds it to the main menu and sets a horizontal target and the type-specific
 * one-shot actions. A MonoComponent on the skeleton calls Update every frame. Update keeps any
 * speech bubble over the "hp" child, runs actions whose x threshold has been passed, and walks the
 * graph toward the target.
 */
#region

using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;

#endregion

public class MainHero {
  public int             roleid;
  private int            actionid;
  private MainHeroType   type;
  public  GGraph         gcom;
  private GComponent     talkCom;
  private Vector3        targetpos;
  private SkeletonAnimation skeleton;

  private float speed = 1f;
  private float timecountingTalk;

  /// <summary>
  /// Each entry runs once, then Update removes it when the graph's x goes past its greaterX.
  /// </summary>
  public List<AutoAction> actionlist=new List<AutoAction>();  

  public MainHero() {
  }

  //第一种初始化：展示界面
  public void Init(int id, GGraph graph) {
    roleid = id;
    gcom   = graph;

    // The prefab path is built from the id, so id 3 loads "sgry/hero03".
    var heroobj = (GameObject) UnityEngine.Object.Instantiate(Resources.Load("sgry/hero0" + id));

    skeleton = heroobj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
    // "hp" is moved under the skeleton so it follows the skeleton, and so Talk and Update can find
    // it there after heroobj is destroyed.
    heroobj.transform.FindChild("hp").parent = skeleton.transform;
    // The negative x scale mirrors the skeleton horizontally.
    skeleton.transform.localScale               = new Vector3(-70f, 70f, 70f);

    var script = skeleton.gameObject.AddComponent<MonoComponent>();

    // Update is driven by the skeleton's component, so it runs only while that GameObject exists.
    script.OnUpdate = Update;

    skeleton.state.SetAnimation(0, "idle", true);

    var go = new GoWrapper(skeleton.gameObject);
    if (graph.displayObject != null) {
      graph.displayObject.Dispose();
    }
    graph.SetNativeObject(go);
    UnityEngine.Object.Destroy(heroobj);

    targetpos         = graph.position;
    timecountingTalk  = UnityEngine.Random.Range(10f, 15f);
    type              = MainHeroType.STAND;
  }

  public void Init(GameObject obj, Vector3 scale, Vector3 pos,int targetx,int orderindex,MainHeroType mht,int actionindex) {
    actionid = actionindex;
    var g = new GGraph();
    g.SetSize(60,100);
    g.SetPivot(0.5f,1);

    MainMenu.GetInstance().gcom.AddChild(g);
    MainMenu.GetInstance().gcom.SetChildIndexBefore(g,orderindex);
    this.gcom = g;
    // With pivot (0.5, 1) and size 60x100, pos (100, 300) places the graph at (130, 200).
    g.SetPosition(pos.x+g.size.x*0.5f,pos.y-g.size.y*1, pos.z);

    GameObject heroobj = UnityEngine.Object.Instantiate(obj);

    skeleton = heroobj.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
    heroobj.transform.FindChild("hp").parent = skeleton.transform;
    skeleton.transform.localScale               = scale;

    var script = skeleton.gameObject.AddComponent<MonoComponent>();

    script.OnUpdate = Update;

    var go = new GoWrapper(skeleton.gameObject);
    if (g.displayObject != null) {
      g.displayObject.Dispose();
    }
    g.SetNativeObject(go);
    UnityEngine.Object.Destroy(heroobj);

    // The target keeps the current y, so the hero only walks horizontally.
    targetpos = new Vector3(targetx, g.y);
    type = mht;

    switch (type) {
      case MainHeroType.RUNHERO:
        AutoAction a =new AutoAction();
        a.greaterX = 200;
        a.action = () => {
          this.Talk("我们的口号是什么?", 4f);
        };
        this.actionlist.Add(a);
        break;
      case MainHeroType.RUNSOLDIER:
        AutoAction b = new AutoAction();
        b.greaterX = 500;
        string s = string.Empty;
        // If actionid is outside 1 to 4, s stays empty.
        switch (actionid) {
          case 1:
            s = "主！";
            break;
          case 2:
            s = "公！";
            break;
          case 3:
            s = "万！";
            break;
          case 4:
            s = "岁！";
            break;
        }
        b.action = () => {
          this.Talk(s, 0.5f);
        };
        this.actionlist.Add(b);
  
        break;
        case MainHeroType.RUNSPECIAL:
        // This gives 30 units per second instead of the default 100.
        speed = 0.3f;
        break;
    }
  }

  private void Update() {
    //在第一种模式中，跟随骨骼绑定父级
    if (this.talkCom != null&&this.talkCom.displayObject.gameObject) {
      talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, MainMenu.GetInstance().gcom);
    }

    //在第二种模式中，执行自动化动作
    for (int i = actionlist.Count-1; i >= 0; i--) {
      if (this.gcom.position.x > actionlist[i].greaterX) {
        actionlist[i].action();
        actionlist.RemoveAt(i);
      }
    }

    this.MoveToTarget();
  }

  public void Talk(string s, float sec) {
    string path = "talk01";
    if (type != MainHeroType.RUNHERO) {
      path = "talk02";
    }

    GObject talk = UIPackage.CreateObject("Lib", path);
    MainMenu.GetInstance().gcom.AddChild(talk);

    talk.text = s;
    talk.displayObject.gameObject.AddComponent<WaitDispose>().StartDispose(talk, sec);
    this.talkCom = talk.asCom;

    talkCom.position = UIControlG.GetInstance().UIToUIPoint(skeleton.transform.FindChild("hp").position, MainMenu.GetInstance().gcom);
  }

  private bool MoveToTarget() {
    // The walk stops within 1 unit. Otherwise each frame moves 100 * speed * deltaTime, so 2 units
    // at speed 1 and 0.02 s.
    if (Vector2.Distance(gcom.position, targetpos) < 1f) {
      return true;
    }
    else {
      var nor = (targetpos - gcom.position).normalized;
      if (nor.x > 0) {
        skeleton.skeleton.flipX = false;
      }
      else {
        skeleton.skeleton.flipX = true;
      }

      gcom.position += (nor * 100 * speed * Time.deltaTime);
      
      // Because r is false, "run" is set only when track 0 is playing something else, so the loop
      // is not restarted every frame.
      this.SetAniamtion("run", false, true);
      return false;
    }
  }

  public void SetAniamtion(string n, bool r, bool l) {
    // This replaces track 0 when the name differs or when r forces a restart.
    if (skeleton.state.GetCurrent(0).animation.name != n ||r==true) {
      skeleton.state.SetAnimation(0, n, l);
    }
  }

  public void AddAniamtion(string n,float time) {
    skeleton.state.AddAnimation(0, n, true, time);
  }


  public void Dispose() {
    if (talkCom != null) {
      talkCom.Dispose();
    }
    gcom.Dispose();
  }
}

/// <summary>
/// A threshold action: Update calls action once after the owning graph's x exceeds greaterX.
/// </summary>
public class AutoAction {
  public float    greaterX;
  public float    lowerX;
  public Action   action;
}
