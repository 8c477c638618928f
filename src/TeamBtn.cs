/*
 * Shows the hero in one team slot as a spine skeleton and, for ordinary slots, its soldier figures
 * as well. Init hooks up the choose and click callbacks and collects the soldier graphs, so it
 * must run before Refresh. Refresh reads save data to pick the hero id and set the lock, redpoint,
 * c1 and c2 controller states, then swaps in new native objects. Slots above 6 read special-hero
 * saves instead of the team list.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using LitJson;
using UnityEngine;

public class TeamBtn : GPanelBase
{
	public int posid;
	public int heroid;
	/// <summary>
	/// Filled by Init with every child in the "soldier" group, in child order; Refresh shows only
	/// the first soldiercount of them.
	/// </summary>
	private List<GGraph> soldiergraphlist=new List<GGraph>();
	public override void Init(GComponent c)
	{
		base.Init(c);
		TVBtnG tvbtng = c.displayObject.gameObject.GetComponent<TVBtnG>();
		if (tvbtng!=null)
		tvbtng.tvonchoose=OnChoose;
		c.onClick.Add(OnClick);
		GGroup grps=c.GetChild("soldier").asGroup;
		GObject[] children=c.GetChildren();
		for(int i=0;i<children.Length;i++){
			if(children[i].group==grps){
				soldiergraphlist.Add(children[i].asGraph);
			}
		}
	}
	public void Refresh(bool redPoint=false){
		// Positions above 6 are special-hero slots whose save is indexed from 1, so posid 7 reads
		// special save 1.
		if (posid > 6) {
			gcom.GetChild ("soldier").visible = false;
			if (GameManager.savedata.account.guide [1] == 0) {
				SetControllerState ("lock", 1);
			} else {
				SetControllerState ("lock", 0);
				SpecialHeroSave specialherosave = GameManager.savedata.GetSpecialHeroSave (posid - 6);
				// A save that exists but is off gets a red point; no save at all gets lock state
				// 2.
				if (specialherosave == null || !specialherosave.on) {
					heroid = 0;
					if (specialherosave != null) {
						SetControllerState ("redpoint", 1);
					} else {
						SetControllerState ("redpoint", 0);
						SetControllerState ("lock", 2);
					}
				} else {
					heroid = GameManager.GetInstance ().GetSpecialHeroID (specialherosave.step);
				}
			}
		} else {
			// Positions 1 to 6 map to teamlist indexes 0 to 5.
			heroid = GameManager.savedata.account.teamlist [posid - 1];
			if (redPoint && heroid == 0 && GameManager.savedata.account.guide [0] > 4) {
				SetControllerState ("redpoint", 1);
			} else {
				SetControllerState ("redpoint", 0);
			}
		}
		if (heroid == 0) {
			SetControllerState("c1",0);
			SetControllerState("c2",0);
		}else{
			SetControllerState ("redpoint", 0);
			SetControllerState("c1",1);
			HeroInfo hero=GameManager.localdata.GetHeroInfo(heroid);
			gcom.GetChild("heroName").asTextField.text=hero.name;
			SetControllerState("c2",(int)hero.quality);
			GObject graph=gcom.GetChild("icon");
			GameObject heroprefab=UnityEngine.Object.Instantiate (Resources.Load("sgry/hero0"+heroid))as GameObject;
			SkeletonAnimation heroskeletonanimation=heroprefab.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
			if(posid>6){
				heroskeletonanimation.transform.localScale=new Vector3(100,100,100);
			}else{
				heroskeletonanimation.transform.localScale=new Vector3(80,80,80);
			}
			GoWrapper heroGoWrapper=new GoWrapper(heroskeletonanimation.gameObject);
			// The graph's current display object is disposed before the new wrapper replaces it.
			if(graph.displayObject!=null){
				graph.displayObject.Dispose();
			}
			graph.asGraph.SetNativeObject(heroGoWrapper);
			UnityEngine.Object.Destroy(heroprefab);
			if(posid<=6){
				for(int i=0;i<soldiergraphlist.Count;i++){
					if(i<hero.soldiercount){
						soldiergraphlist[i].visible=true;
						GameObject soldierprefab=UnityEngine.Object.Instantiate (Resources.Load("sgry/soldier0"+hero.soldierid))as GameObject;
						SkeletonAnimation soldierskeletonanimation=soldierprefab.transform.FindChild("skeleton").GetComponent<SkeletonAnimation>();
						soldierskeletonanimation.transform.localScale=new Vector3(100,100,100);
						GoWrapper soldierGoWrapper=new GoWrapper(soldierskeletonanimation.gameObject);
						if(soldiergraphlist[i].displayObject!=null){
							soldiergraphlist[i].displayObject.Dispose();
						}
						soldiergraphlist[i].SetNativeObject(soldierGoWrapper);
						UnityEngine.Object.Destroy(soldierprefab);
					}else{
						soldiergraphlist[i].visible=false;
					}
				}
			}
		}
	}
	private void OnChoose(){
		// Special slots always send 0 rather than their hero id.
		if (posid > 6) {
			TeamPanel.GetInstance().RefreshAttribute(0);
		}else{
			TeamPanel.GetInstance().RefreshAttribute(heroid);
		}
	}
	public void OnClick() {
		TeamPanel.GetInstance().OnClick(posid);
	}
}
