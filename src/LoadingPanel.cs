/*
 * Shows a tips screen while a battle scene loads additively, then closes the screen and runs the
 * callback. The scene name is kept so UnloadScene can remove the same scene later, so LoadScene
 * must run first.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载界面：显示一条小提示，叠加加载战斗场景，加载完关掉并回调；战斗结束时卸载场景
/// </summary>
public class LoadingPanel : GPanel
{
    private static LoadingPanel instance;
    public static LoadingPanel GetInstance()
    {
        if (instance == null)
        {
            instance = new LoadingPanel();
            // Sized to the GameManager list once, when the instance is created.
            instance.loadingBoolList = new bool[GameManager.GetInstance().loadingBoolList.Length];
        }
        return instance;
    }

    //上次选提示时各个引导是否完成，变了就重新选提示(LocalData.GetTips)
    public bool[] loadingBoolList;
    //还没显示过的提示ID
    public List<int> loadingTipIndex = new List<int>();
    //加载着的战斗场景
    private string scenename;

    public override void Init(GComponent c)
    {
        base.Init(c);
        gcom.GetChild("tip").text = GameManager.localdata.GetTips();
    }

    public void LoadScene(string name, Action callback)
    {
        Open("battle", "LoadingPanel");
        scenename = name;
        AsyncOperation op = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
        // The panel is disposed before the callback runs, so focus has already been handed back
        // when the callback starts.
        op.completed += (o) =>
        {
            Dispose();
            callback();
        };
    }

    public void UnloadScene(Action callback)
    {
        AsyncOperation op = SceneManager.UnloadSceneAsync(scenename);
        op.completed += (o) =>
        {
            callback();
        };
    }
}
