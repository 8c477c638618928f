/*
 * Runs the game without a player: it starts AccountServer at testHttp's account URL, creates the
 * GameManager object, then advances the engine in fixed 0.02-second frames. Each stdin line is
 * trimmed and lowercased, mapped to a remote key and pressed, and then 100 frames run. The word
 * "quit" stops reading at once. If stdin simply ends, up to 10000 more frames run. An engine quit
 * request cuts every loop short, and the account server is stopped last.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宿主：建引擎，加GameManager，一帧一帧地跑；stdin每行是一个遥控器按键
/// </summary>
public static class Program
{
    const float FrameTime = 0.02f;
    //每个按键之后跑的帧数(2秒)
    const int FramesPerKey = 100;
    //stdin结束后最多再跑的帧数(200秒)
    const int FramesAfterInput = 10000;

    /// <summary>
    /// Only these six words become key presses. Matching is exact after Main trims and lowercases,
    /// so " Enter " works but "return" does not.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "up", KeyCode.UpArrow },
        { "down", KeyCode.DownArrow },
        { "left", KeyCode.LeftArrow },
        { "right", KeyCode.RightArrow },
        { "enter", KeyCode.Return },
        { "back", KeyCode.Escape },
    };

    public static void Main(string[] args)
    {
        // 购买时testHttp向这个地址要账号id，本机起一个账号服务的替身
        AccountServer.Start(testHttp.accountServerUrl);

        GameObject go = new GameObject("GameManager");
        go.AddComponent<GameManager>();

        Run(FramesPerKey);
        string line = null;
        // line keeps the value that ended the loop, and the check after the loop depends on that
        // value.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim().ToLowerInvariant();
            if (line == "quit")
            {
                break;
            }
            if (keys.ContainsKey(line))
            {
                Engine.PressKey(keys[line]);
            }
            else if (line.Length > 0)
            {
                // A blank line prints nothing here but still advances 100 frames, so it acts as a
                // pause.
                Console.WriteLine("unknown key: " + line);
            }
            Run(FramesPerKey);
        }
        // line is null when input ran out, or when a quit was requested before any line was read.
        // In the second case Run returns at once because quitRequested is already set.
        if (line == null)
        {
            Run(FramesAfterInput);
        }

        AccountServer.Stop();
    }

    static void Run(int frames)
    {
        // The quit request is checked before each frame, so a request raised mid-run stops
        // stepping immediately.
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Engine.Step(FrameTime);
        }
    }
}
