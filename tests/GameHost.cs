/*
 * Drives the game engine by hand for the tests: it resets engine and singletons, points assets and
 * saves at fixed paths, and advances time in frames of 0.02 s. Boot must come first in every test.
 * Step, Press and RunUntil then only move game time forward.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// 测试的宿主：像example一样建引擎、加GameManager、一帧一帧地跑，存档放在临时目录
/// </summary>
public static class GameHost
{
    public const float FrameTime = 0.02f;

    //上一个测试的存档目录，下一次Boot时删掉
    static string saveDir;

    /// <summary>
    /// 新引擎、临时存档目录、加GameManager跑一帧。prepare不为空时先写一个引导已完成的存档交给它改，游戏从主界面开始
    /// </summary>
    public static void Boot(Action<SaveData> prepare = null)
    {
        // Resetting the engine alone does not clear static fields, so the reflection loop below
        // does that.
        Engine.Reset();
        // 像新开的进程一样：游戏里先用先建的单例(面板、引导、战斗)清掉，引导操控关掉
        foreach (Type t in typeof(GameManager).Assembly.GetTypes())
        {
            foreach (System.Reflection.FieldInfo f in t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            {
                // Only static fields typed as their own class are cleared. Constants are skipped,
                // and so are types with a static initializer, because that initializer does not
                // run again and such fields would stay null.
                if (f.FieldType == t && !f.IsLiteral && t.TypeInitializer == null)
                {
                    f.SetValue(null, null);
                }
            }
        }
        UIControlG.IsOnGuideControl = false;
        Engine.AssetsPath = Path.Combine(RepoRoot(), "Assets");
        // The previous save directory is removed only now, at the start of the next Boot.
        if (saveDir != null)
        {
            Directory.Delete(saveDir, true);
        }
        saveDir = Directory.CreateTempSubdirectory("game-save-").FullName;
        Application.persistentDataPath = saveDir;
        // A fixed random seed makes battle outcomes repeat between runs.
        UnityEngine.Random.InitState(1);
        // Without prepare no save file is written, so the game starts from the beginning of the
        // guide, which GuideTests relies on.
        if (prepare != null)
        {
            // Local data is loaded before NewSave, because the prepare callbacks read it through
            // GameManager.localdata.
            GameManager.localdata = new LocalData();
            GameManager.localdata.Init("data");
            SaveData save = SaveData.NewSave();
            save.account.guide[0] = 1;
            prepare(save);
            save.Save();
        }
        new GameObject("GameManager").AddComponent<GameManager>();
        Engine.Step(FrameTime);
    }

    public static void Step(float seconds)
    {
        // The floats are accumulated, so 0.1 s gives about five frames.
        for (float t = 0; t < seconds; t += FrameTime)
        {
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// 按一个遥控器键，再跑几帧让它生效
    /// </summary>
    public static void Press(KeyCode key)
    {
        Engine.PressKey(key);
        Step(0.1f);
    }

    /// <summary>
    /// 一直跑到done为真，最多maxSeconds秒游戏时间；返回done
    /// </summary>
    public static bool RunUntil(Func<bool> done, float maxSeconds)
    {
        // done is checked before every frame and once more at the end, so it can become true on
        // the last frame and still be returned.
        for (float t = 0; t < maxSeconds && !done(); t += FrameTime)
        {
            Engine.Step(FrameTime);
        }
        return done();
    }

    static string RepoRoot([CallerFilePath] string path = "")
    {
        // CallerFilePath is the compile-time path of this file. Two parent steps turn
        // "root/tests/GameHost.cs" into "root".
        return Path.GetDirectoryName(Path.GetDirectoryName(path));
    }
}
