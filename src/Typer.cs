/*
 * Reveals text in a GTextField one step at a time, like a typewriter. SetComponent must come
 * first: it stores the field and the optional continue button and installs TyperUpdate as the
 * per-frame hook. StartType clears the field, resets state through TypeAni and stores the finish
 * callback. Each update waits speedTime seconds of real time, then reveals the next unit. A whole
 * <...> tag, a backslash-n escape, or a run of bracket tags whose closing tags are appended early
 * count as one unit. At the end the continue button reappears and finishAction runs.
 */
using UnityEngine;

using System.Collections.Generic;

using System;

using DG.Tweening;
using LitJson;
using FairyGUI;
using System.Text;

public class Typer : MonoComponent
{

    /// <summary>
    /// false while typing, true when idle or done; starts true.
    /// </summary>
    public bool finish = true;

    char[] chars = null;
    GTextField textField = null;
    StringBuilder builder = new StringBuilder();
    /// <summary>
    /// When set, the timer is no longer refreshed, so the speed gate passes on every update and one
    /// unit is revealed per frame.
    /// </summary>
    bool fast;

    /// <summary>
    /// Closing tags for bracket tags already opened, appended after the built text so a partly
    /// typed span stays well-formed.
    /// </summary>
    string preString = string.Empty;
    GComponent continueBtn;
    bool startType;
    bool hideContinue;
    bool hasPre = false;
    bool preStart = false;
    /// <summary>
    /// Counts opening brackets met in a tag run; the closing run then consumes that many ']'
    /// characters.
    /// </summary>
    int preNum;
    Action finishAction;

    public float speedTime = 0.05f;

    float realTime;
    int i;
    float timer;


    public void ToFinish()
    {
        // Speeds up typing rather than completing it at once.
        fast = true;
    }

    public void SetComponent(GTextField textField, GComponent continueBtn = null, bool hideContinue = true)
    {
        this.hideContinue = hideContinue;
        this.textField = textField;
        this.continueBtn = continueBtn;


        OnUpdate = TyperUpdate;

    }

    public void StartType(string text, Action finishAction = null)
    {

        if (continueBtn != null)
        {
            if (hideContinue)
                continueBtn.visible = false;
            else
                continueBtn.alpha = 0;
        }

        // finishAction is stored after TypeAni, which is harmless because TyperUpdate only runs on
        // later frames.
        textField.text = string.Empty;

        chars = text.ToCharArray();
        TypeAni();

        this.finishAction = finishAction;
    }

    void TyperUpdate()
    {
        if (startType)
        {
            // Real time is used, so the pace ignores Time.timeScale.
            if (Time.realtimeSinceStartup - timer < speedTime)
                return;

            if (i < chars.Length)
            {
                if (!preStart)
                {
                    // An angle-bracket tag is appended whole in one step so the field never shows
                    // half a tag.
                    if (chars[i].Equals('<'))
                    {
                        while (i + 1 < chars.Length && !chars[i].Equals('>'))
                        {
                            builder.Append(chars[i]);
                            i++;
                        }
                        builder.Append(chars[i]);
                        textField.text = builder.ToString() + preString;
                        if (!fast)
                        {
                            // A space leaves the timer unchanged, so the next update reveals
                            // another unit without waiting.
                            if (!chars[i].Equals(' '))
                                timer = Time.realtimeSinceStartup;
                        }
                        i++;
                        return;
                    }

                    // A backslash followed by 'n' becomes a newline and consumes two characters;
                    // any other backslash is appended as-is.
                    if (chars[i].Equals('\\'))
                    {
                        if (chars[i + 1].Equals('n'))
                        {
                            builder.Append("\n");
                            textField.text = builder.ToString() + preString;
                            if (!fast)
                            {
                                if (!chars[i].Equals(' '))
                                    timer = Time.realtimeSinceStartup;
                            }
                            i += 2;
                        }
                        else
                        {
                            builder.Append(chars[i]);
                            textField.text = builder.ToString() + preString;
                            if (!fast)
                            {
                                if (!chars[i].Equals(' '))
                                    timer = Time.realtimeSinceStartup;
                            }
                            i++;
                        }
                    }
                    else if (chars[i].Equals('['))
                    {
                        // Copies an opening tag up to, but not including, ']', or stops earlier
                        // when the next character is '['. Each '[' records a closing tag by its
                        // first letter ('s' gives sup, 'c' gives color), and any other letter is
                        // counted without one. Trace for "[b]Hi[/b]": this step appends "[b" and
                        // sets preString to "[/b]". The next steps show "[b]" + "[/b]", then
                        // "[b]H[/b]" and "[b]Hi[/b]".
                        while (!chars[i].Equals(']') && !chars[i + 1].Equals('['))
                        {
                            if (chars[i].Equals('['))
                            {
                                preNum++;
                                switch (chars[i + 1])
                                {
                                    case 'b':
                                        preString += "[/b]";
                                        break;
                                    case 'i':
                                        preString += "[/i]";
                                        break;
                                    case 'u':
                                        preString += "[/u]";
                                        break;
                                    case 's':
                                        preString += "[/sup]";
                                        break;
                                    case 'c':
                                        preString += "[/color]";
                                        break;
                                }
                            }
                            builder.Append(chars[i]);
                            i++;
                        }
                    }
                    else
                    {
                        builder.Append(chars[i]);
                        textField.text = builder.ToString() + preString;
                        if (!fast)
                        {
                            if (!chars[i].Equals(' '))
                                timer = Time.realtimeSinceStartup;
                        }
                        i++;
                    }

                    // Once a tag run is open and the next character starts a closing tag, the next
                    // update switches to the closing run.
                    if (!preString.Equals(string.Empty) && chars[i].Equals('['))
                    {
                        preStart = true;
                    }
                }
                else
                {
                    // Copies the closing tags from the source text up to the preNum-th ']' and
                    // drops the appended copies. The field text is not redrawn here, since it
                    // already shows the same closing tags.
                    preString = string.Empty;
                    while (preNum > 0)
                    {
                        if (chars[i].Equals(']'))
                            preNum--;
                        builder.Append(chars[i]);
                        i++;
                    }
                    preStart = false;
                }

            }
            else
            {
                // All characters are consumed: typing stops, the continue button is shown again,
                // and the callback runs.
                startType = false;
                finish = true;
                if (continueBtn != null)
                {
                    if (hideContinue)
                        continueBtn.visible = true;
                    else
                        continueBtn.alpha = 1;
                }
                if (finishAction != null)
                    finishAction();
            }
        }
    }

    /// <summary>
    /// Resets all typing state and empties the builder so that StartType can restart cleanly
    /// mid-typing.
    /// </summary>
    void TypeAni()
    {
        startType = true;
        fast = false;
        finish = false;
        hasPre = false;
        preString = string.Empty;
        preStart = false;
        preNum = 0;
        timer = Time.realtimeSinceStartup;
        i = 0;
        if (builder.Length > 0)
            builder.Remove(0, builder.Length);
    }

}
