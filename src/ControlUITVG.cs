/*
 * Drives keyboard, remote and gamepad navigation over a grid of TVBtnG buttons: refresh lays the
 * buttons list out row by row into buttons2v, nowX and nowY hold the 0-based cursor cell, and
 * nowBtn is the highlighted button. Input handling in Update runs only for the instance that
 * UIControlG reports as shown, or for the guide instance during guide mode. Update reads back,
 * direction and Enter input, offers each key first to the hooks in onClickDoOther, and otherwise
 * moves the cursor with JudgeUp, JudgeDown, JudgeLeft or JudgeRight. When a move finds no target
 * and a neighbour ControlUITVG is set, a coroutine hands focus to that neighbour after 0.1
 * seconds. timeCounting is shared by these paths: it debounces the hooks for 0.2 seconds and paces
 * stick repeats at 0.4 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GSDK;

public class ControlUITVG : MonoBehaviour
{
    /// <summary>
    /// Flat, row-major source for buttons2v: entry i*XCount+j becomes row i, column j, and null
    /// entries leave empty cells.
    /// </summary>
    public List<TVBtnG> buttons = new List<TVBtnG>();
    /// <summary>
    /// The active state of its display object gates the default Back click and any-key clicking;
    /// when OnEnable finds it is the current button, the cursor returns to the initial cell.
    /// </summary>
    public TVBtnG backBtn;

    public ControlUITVG fromUI;     //从哪个UI切过来的
    public ControlUITVG BackToPanel;//这个uitv所在Panel的UI
    public ControlUITVG DefaultUITV;//当没有fromuitv时用的uitv
    /// <summary>
    /// Only stored and returned by the two methods below; nothing else in this class reads it.
    /// </summary>
    ControlUITVG LastSelcetUITV;//上一次选中的UITV
    public void SetLastSelcetUITV(ControlUITVG ui)
    {
        LastSelcetUITV = ui;
    }
    public ControlUITVG GetLastSelcetUITV()
    {
        return LastSelcetUITV;
    }

    /// <summary>
    /// When true, key checks fire on release instead of on press, and the stick checks ignore Axis
    /// 5 and Axis 6 and use only Axis 1 and Axis 2.
    /// </summary>
    public static bool iscyber = false;
    public static string last = string.Empty;
    public static int lastStat = 0;

    /// <summary>
    /// 中文：按键按下事件
    /// </summary>
    public static bool GetKeyDownForChannel(KeyCode keycode)
    {
        if (iscyber)
        {
            return Input.GetKeyUp(keycode);
        }
        return Input.GetKeyDown(keycode);
    }

    /// <summary>
    /// 中文：摇杆点击事件
    /// </summary>
    static DateTime lastHandleKeyTime = DateTime.MinValue;
    /// <summary>
    /// Throttled stick check. The timestamp is static and shared by every key code and every
    /// instance, so a hit on one direction also blocks the others. With second = 0.3 and a hit at
    /// time T, a call at T+0.2s sees 200 ms &lt; 300 ms and returns false. Only an accepted hit
    /// restamps the time, and the MinValue start lets the first call through.
    /// </summary>
    public static bool GetKeyDownForHandleWithDelay(KeyCode keycode, float second)
    {


        DateTime now = DateTime.Now;
        double elapsedms = now.Subtract(lastHandleKeyTime).TotalMilliseconds;
        if (elapsedms >= second * 1000)
        {
            if (GetKeyDownForHandle(keycode) == true)
            {
                lastHandleKeyTime = now;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Treats the stick as arrow keys. Vertical thresholds are 0.1 on Axis 2 and 0.2 on Axis 6, and
    /// horizontal ones are 0.5 on Axis 1 and Axis 5. Positive Axis 2 means up, while positive Axis
    /// 6 means down. It reports the current deflection rather than a press edge, so a held stick
    /// returns true every frame, and callers pace it with timeCounting. Any other key code returns
    /// false.
    /// </summary>
    public static bool GetKeyDownForHandle(KeyCode keycode)
    {
        if (keycode == KeyCode.UpArrow)
        {
            if (Input.GetAxisRaw("Axis 2") > 0.1f || (!iscyber && Input.GetAxis("Axis 6") < -0.2f))
            {
                return true;
            }
        }
        else if (keycode == KeyCode.DownArrow)
        {

            if (Input.GetAxisRaw("Axis 2") < -0.1f || (!iscyber && Input.GetAxis("Axis 6") > 0.2f))
            {
                return true;
            }
        }
        else if (keycode == KeyCode.LeftArrow)
        {
            if (Input.GetAxisRaw("Axis 1") < -0.5f || (!iscyber && Input.GetAxis("Axis 5") < -0.5f))
            {
                return true;
            }
        }
        else if (keycode == KeyCode.RightArrow)
        {
            if (Input.GetAxisRaw("Axis 1") > 0.5f || (!iscyber && Input.GetAxis("Axis 5") > 0.5f))
            {
                return true;
            }
        }
        return false;
    }

    void Start()
    {

    }

    /// <summary>
    /// Moves only the cursor indices back to the initial cell; nowBtn and its highlight stay as
    /// they are until refresh or a move runs.
    /// </summary>
    public void Reset()
    {
        nowX = XInit;
        nowY = YInit;
    }

    public void OnEnable()
    {
        // Restarting the timer makes onClickDoOther ignore keys for 0.2 seconds and delays stick
        // input by 0.4 seconds after the panel appears.
        timeCounting = Time.realtimeSinceStartup;

        // The cursor returns to XInit/YInit when there is no remembered button, when the
        // remembered button is the back button, when isGetOldBut is off, or when the remembered
        // button is inactive; otherwise the previous nowX/nowY are kept.
        if (nowBtn == null)
        {
            nowX = XInit;
            nowY = YInit;
        }
        else
        {
            if (backBtn != null && nowBtn == backBtn.gobj.displayObject.gameObject.GetComponent<TVBtnG>())
            {
                nowX = XInit;
                nowY = YInit;
            }
            else if (!isGetOldBut)
            {
                nowX = XInit;
                nowY = YInit;
            }
            else if (isGetOldBut)
            {
                if (nowBtn == null || nowBtn.gameObject.activeSelf == false)
                {
                    nowX = XInit;
                    nowY = YInit;
                }
            }
        }


        // One-shot request from the parameterless SetInitChooseBtn; it overrides any remembered
        // cursor and is cleared after use.
        if (OnEnableSelectInit)
        {
            nowX = XInit;
            nowY = YInit;
            OnEnableSelectInit = false;
        }

        refresh(false);
    }

    //按钮领域不规则，根据键入的值来重新规整到最近的按钮上，创建2v按钮，刷新数据

    /// <summary>
    /// 根据buttons列表创建二维按钮表并刷新选中状态
    /// </summary>
    /// <param name="ani">Ani.</param>
    public void refresh(bool ani)
    {
        // With no dimensions set there is nothing to lay out, so buttons2v and nowBtn keep their
        // old values.
        if (YCount < 1 || XCount < 1)
        {
            return;
        }

        // Clears the old highlight first, because nowBtn may not be in the rebuilt grid.
        if (nowBtn)
            nowBtn.Choose(false, true);
        buttons2v = null;
        buttons2v = new TVBtnG[YCount, XCount];

        // t numbers only the non-null buttons, starting from 1: with XCount = 3 and buttons [A,
        // null, B], A gets 1 at (0,0) and B gets 2 at (0,2).
        int t = 0;
        for (int i = 0; i < YCount; i++)
        {
            for (int j = 0; j < XCount; j++)
            {
                // Cells past the end of the list stay null: with XCount = 3, YCount = 3 and seven
                // buttons, row 2 holds only buttons[6], at column 0.
                if (i * XCount + j < buttons.Count)
                {
                    buttons2v[i, j] = buttons[i * XCount + j];
                }
                else
                    continue;
                if (buttons2v[i, j])
                {
                    t++;
                    buttons2v[i, j].Choose(false, true);
                    buttons2v[i, j].SetBtnIndex(j, i, t);
                    buttons2v[i, j].SetMyControlUITV(this);
                }
            }
        }
        // A button chosen through SetInitChooseBtn moves the cursor to its indices only if it is
        // still in the list and active; the request is consumed either way.
        if (InitChooseBtn != null)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i] != null && buttons[i] == InitChooseBtn && buttons[i].transform.gameObject.activeSelf == true)
                {
                    nowX = buttons[i].IndexX;
                    nowY = buttons[i].IndexY;
                    break;
                }
            }
            InitChooseBtn = null;
        }
        // If the cursor lies outside the new grid, nowBtn keeps its previous reference; if it lies
        // on an empty cell inside the grid, nowBtn becomes null.
        if (nowY < buttons2v.GetLength(0) && nowX < buttons2v.GetLength(1))
            nowBtn = buttons2v[nowY, nowX];

        // Only the instance currently in charge of input draws the highlight, and
        // StopReceivingTouch passes false as the third Choose argument.
        if (nowBtn)
            if ((UIControlG.IsOnGuideControl && UIControlG.NowShowGuideControlUITV == this) || UIControlG.NowShowControlUITV == this)
            {
                if (StopReceivingTouch == true)
                    nowBtn.Choose(true, ani, false);
                else
                {
                    nowBtn.Choose(true, ani, true);
                }
            }
    }

    /// <summary>
    /// 刷新ButtonsTable(使用列表创建按钮)
    /// Refreshs the buttons table.
    /// </summary>
    /// <param name="btns">Buts.</param>
    public void refreshButtonsTable(List<TVBtnG> btns, int btnSize, int XC, int YC, int IX, int IY)
    {
        // The list is stored by reference; btnSize alone sets the layout and is not checked
        // against btns.Count.
        buttons = btns;

        // YCount is btnSize / XC rounded up: btnSize = 7 and XC = 3 give XCount = 3 and YCount =
        // 3, while btnSize = 2 and XC = 3 give a single row of 2. XC must be positive once btnSize
        // exceeds it.
        if (btnSize <= XC)
        {
            XCount = btnSize;
            YCount = 1;
        }
        else
        {
            XCount = XC;
            YCount = btnSize / XC;
            if (btnSize % XC > 0)
            {
                YCount += 1;
            }
        }

        // The requested cell is accepted when its 1-based position IY*XC+IX+1 falls within
        // btnSize.
        if (IX < XCount && IY < YCount && (IY * XC + IX + 1) <= btnSize)
        {
            XInit = IX;
            YInit = IY;
            nowX = XInit;
            nowY = YInit;
        }
        else
        {
            // Otherwise the search runs backward from the requested cell, row by row and right to
            // left within each row. With btnSize = 7, XC = 3, IX = 2 and IY = 2, positions 9 and 8
            // fail, and (0,2) with position 7 is taken.
            bool found = false;
            for (int i = IY; i >= 0; i--)
            {
                for (int j = IX; j >= 0; j--)
                {
                    if (j < XCount && i < YCount && (i * XC + j + 1) <= btnSize)
                    {
                        found = true;
                        XInit = j;
                        YInit = i;
                        nowX = j;
                        nowY = i;
                        break;
                    }
                }
                if (found == true)
                    break;
            }
            // When nothing fits, for example with a negative IX or IY, the cursor goes to (0,0)
            // but XInit/YInit keep their old values.
            if (found == false)
            {
                nowX = 0;
                nowY = 0;
            }
        }

        refresh(false);
    }

    /// <summary>
    /// Sets up a mode in which, outside the 0.2-second debounce, every key routed through
    /// onClickDoOther counts as handled, so Update does not move the cursor. A null entry means
    /// that key fires nothing.
    /// </summary>
    public void refreshSetClickBtn(bool isClickBtn, TVBtnG up, TVBtnG down, TVBtnG left, TVBtnG right, TVBtnG enter, TVBtnG back)
    {
        isClickBtnUI = isClickBtn;
        ClickBtnUp = up;
        ClickBtnDown = down;
        ClickBtnLeft = left;
        ClickBtnRight = right;
        ClickBtnEnter = enter;
        ClickBtnBack = back;
    }

    /// <summary>
    /// When true, the Judge methods follow only a button's appointed neighbour; they never scan the
    /// grid, use the irregular search, switch panels or wrap.
    /// </summary>
    public void refreshOnlyDoAppointMove(bool only)
    {
        onlyDoAppointMove = only;
    }

    bool onlyDoAppointMove = false;

    public TVBtnG[,] getbuttons2v()
    {
        return buttons2v;
    }


    /// <summary>
    /// Read by OnEnable: when true, the previously selected button stays chosen if it is still
    /// active. The panel-switch coroutine calls Reset on a target whose flag is off.
    /// </summary>
    public bool isGetOldBut = true;
    float TimeTrigger = 0.4f;//持续按下长于0.4s则持续翻页
    /// <summary>
    /// Realtime stamp of the last handled key, move, enable or panel change; the 0.2-second
    /// debounce and the 0.4-second stick repeat are measured from it.
    /// </summary>
    float timeCounting;


    private bool isOutKeyUI = false;
    private Action<enterKey> OutKeyFunction = null;
    /// <summary>
    /// Routes every key that reaches the out-key step of onClickDoOther to the callback; turning
    /// the mode off drops the callback.
    /// </summary>
    public void SetOutKeyUI(bool isOut, Action<enterKey> outback)
    {
        isOutKeyUI = isOut;
        if (isOut)
        {
            OutKeyFunction = outback;
        }
        else
        {
            OutKeyFunction = null;
        }
    }
    private void onOutKeyUI(enterKey key)
    {
        if (OutKeyFunction != null)
        {
            OutKeyFunction(key);
        }
    }

    private bool isClickBtnUI = false;
    TVBtnG ClickBtnUp, ClickBtnDown, ClickBtnLeft, ClickBtnRight, ClickBtnEnter, ClickBtnBack;
    /// <summary>
    /// Returns true only when a mapped button exists and is active in the hierarchy. The click is
    /// delivered with SendMessage, so the receiver needs an OnClick method.
    /// </summary>
    private bool onClickBtnUI(enterKey key)
    {
        bool ConfirmClick = false;
        switch (key)
        {
            case enterKey.Up:
                if (ClickBtnUp != null && ClickBtnUp.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnUp.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
            case enterKey.Down:
                if (ClickBtnDown != null && ClickBtnDown.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnDown.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
            case enterKey.Left:
                if (ClickBtnLeft != null && ClickBtnLeft.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnLeft.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
            case enterKey.Right:
                if (ClickBtnRight != null && ClickBtnRight.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnRight.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
            case enterKey.Enter:
                if (ClickBtnEnter != null && ClickBtnEnter.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnEnter.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
            case enterKey.Back:
                if (ClickBtnBack != null && ClickBtnBack.transform.gameObject.activeInHierarchy)
                {
                    ClickBtnBack.transform.gameObject.SendMessage("OnClick");
                    ConfirmClick = true;
                }
                break;
        }

        return ConfirmClick;
    }

    private void onClickAnyKeyBtn()
    {
        // Expects backBtn to be set; onClickDoOther checks it before calling.
        if (nowBtn && nowBtn.IsAnyKey && backBtn.gobj.displayObject.gameObject.activeSelf)
        {
            nowBtn.SendMessage("OnClick");
        }
    }

    private bool onClickDoOther(enterKey key)
    {
        return onClickDoOther(key, string.Empty);
    }

    private bool onClickDoOther(enterKey key, string keyType)
    {
        // Keys within 0.2 seconds of timeCounting return false here, so Update treats them as
        // unhandled and falls back to grid movement or to the default Back and Enter behaviour.
        if (Time.realtimeSinceStartup - timeCounting < 0.2f)
        {
            //防止两次触发过快
            return false;
        }

        bool ConfirmClick = false;

        // The handlers are tried in order and the first match wins: any-key button, click-button
        // mode, out-key callback, then the direction and back actions.
        if (nowBtn && nowBtn.IsAnyKey && backBtn != null && backBtn.gobj.displayObject.gameObject.activeSelf)
        {
            onClickAnyKeyBtn();
            ConfirmClick = true;
        }

        bool clicked = false;
        // In click-button mode the key always counts as handled, even if no button fired; a Back
        // key with no mapped button still reaches backAction.
        if (ConfirmClick == false && isClickBtnUI == true)
        {
            clicked = onClickBtnUI(key);
            ConfirmClick = true;

            if (clicked == false)
            {
                if (key == enterKey.Back)
                {
                    if (backAction != null)
                        backAction();
                }
            }
        }


        if (ConfirmClick == false && isOutKeyUI == true)
        {
            onOutKeyUI(key);
            ConfirmClick = true;
        }
        // Enter has no action of its own, so when none of the modes above applies it returns false
        // and Update clicks nowBtn.
        if (ConfirmClick == false && key == enterKey.Up)
        {
            if (upAction != null)
            {
                upAction();
                ConfirmClick = true;
            }
        }
        if (ConfirmClick == false && key == enterKey.Down)
        {
            if (downAction != null)
            {
                downAction();
                ConfirmClick = true;
            }
        }
        if (ConfirmClick == false && key == enterKey.Left)
        {
            if (leftAction != null)
            {
                leftAction();
                ConfirmClick = true;
            }
        }
        if (ConfirmClick == false && key == enterKey.Right)
        {
            if (rightAction != null)
            {
                rightAction();
                ConfirmClick = true;
            }
        }
        if (ConfirmClick == false && key == enterKey.Back)
        {
            if (backAction != null)
            {
                backAction();
                ConfirmClick = true;
            }
        }

        // A handled key restarts the debounce window.
        if (ConfirmClick == true)
        {
            timeCounting = Time.realtimeSinceStartup;
        }
        return ConfirmClick;
    }

    /// <summary>
    /// Set by the parameterless SetInitChooseBtn and consumed by the next OnEnable.
    /// </summary>
    bool OnEnableSelectInit = false;
    /// <summary>
    /// 设置在OnEnable时默认选择选择组件初始化设定的选中框
    /// </summary>
    public void SetInitChooseBtn()
    {
        OnEnableSelectInit = true;
    }
    /// <summary>
    /// Pending button for the next refresh to turn into nowX/nowY; null when there is none.
    /// </summary>
    private TVBtnG InitChooseBtn = null;
    /// <summary>
    /// Selects the button at once if it is in buttons, but leaves nowX/nowY for refresh to set from
    /// InitChooseBtn. Null or the already selected button is ignored, and the highlight is drawn
    /// only while this object is active in the hierarchy.
    /// </summary>
    public void SetInitChooseBtn(TVBtnG btn)
    {
        if (btn == null || btn == nowBtn)
            return;
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != null && buttons[i] == btn)
            {
                if (nowBtn != null)
                {
                    nowBtn.Choose(false, true);
                }
                nowBtn = buttons[i];
                InitChooseBtn = buttons[i];
                if (this.transform.gameObject.activeInHierarchy)
                    nowBtn.Choose(true, false);
            }
        }
    }
    /// <summary>
    /// Same as the button overload, but takes a 1-based position in buttons: btnIndex = 1 picks
    /// buttons[0]. Values below 1, values beyond the list and null entries are ignored.
    /// </summary>
    public void SetInitChooseBtn(int btnIndex)
    {
        if (btnIndex < 1)
            return;
        if ((btnIndex <= buttons.Count) && buttons[btnIndex - 1] != null)
        {
            if (nowBtn != null)
            {
                nowBtn.Choose(false, true);
            }
            nowBtn = buttons[btnIndex - 1];
            InitChooseBtn = buttons[btnIndex - 1];
            if (this.transform.gameObject.activeInHierarchy)
                nowBtn.Choose(true, false);
        }
    }



    /// <summary>
    /// 改变选择框位置
    /// </summary>
    /// <param name="btn">Button.</param>
    public void ChangeChooseBtn(TVBtnG btn)
    {
        if (btn == null || btn == nowBtn || buttons == null)
            return;
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != null && buttons[i] == btn)
            {
                if (nowBtn != null)
                {
                    nowBtn.Choose(false, true);
                }
                nowBtn = buttons[i];
                // Unlike SetInitChooseBtn, the cursor cell is synced immediately from the indices
                // that refresh assigned to the button.
                nowX = nowBtn.IndexX;
                nowY = nowBtn.IndexY;
                if (this.transform.gameObject.activeInHierarchy)
                    nowBtn.ChooseNow(true);
            }
        }
    }
    /// <summary>
    /// 改变选择框位置
    /// </summary>
    /// <param name="X">X.</param>
    /// <param name="Y">Y.</param>
    public void ChangeChooseBtn(int X, int Y)
    {
        // X and Y are 1-based, so (1,1) selects buttons2v[0,0]. The target must be non-null and
        // active in the hierarchy, or nothing changes.
        if (XCount < X || YCount < Y)
            return;
        if (buttons2v == null)
            return;
        if (buttons2v.GetLength(1) < X || buttons2v.GetLength(0) < Y)
        {
            return;
        }
        if (buttons2v[Y - 1, X - 1] && buttons2v[Y - 1, X - 1].gameObject.activeInHierarchy)
        {
            nowY = Y - 1;
            nowX = X - 1;
            if (nowBtn != null)
            {
                nowBtn.Choose(false, true);
            }
            nowBtn = buttons2v[nowY, nowX];
            nowBtn.ChooseNow(true);
        }
    }

    /// <summary>
    /// 改变选择框位置
    /// </summary>
    /// <param name="index">Index.</param>
    public void ChangeChooseBtn(int index)
    {

        // Matches each cell's btnIndex. The loop does not stop on a match, so if several active
        // buttons share a number, the last one in row-major order ends up selected.
        if (buttons2v == null || buttons2v.GetLength(0) < 1 || buttons2v.GetLength(1) < 1)
            return;
        for (int i = 0; i < buttons2v.GetLength(0); i++)
        {
            for (int j = 0; j < buttons2v.GetLength(1); j++)
            {
                if (buttons2v[i, j] && buttons2v[i, j].btnIndex == index && buttons2v[i, j].gameObject.activeInHierarchy)
                {
                    nowY = i;
                    nowX = j;
                    if (nowBtn != null)
                    {
                        nowBtn.Choose(false, true);
                    }
                    nowBtn = buttons2v[nowY, nowX];
                    nowBtn.ChooseNow(true);
                }
            }
        }
    }


    /// <summary>
    /// Toggles the highlight of the current button without moving the cursor; an inactive button is
    /// left alone.
    /// </summary>
    public void showChooseBtn(bool act)
    {
        if (nowBtn != null && nowBtn.gameObject.activeSelf == true)
        {
            nowBtn.Choose(act, false);
        }
    }

    /// <summary>
    /// Uses 1-based coordinates as in ChangeChooseBtn(int, int) and returns null for empty or
    /// inactive cells. Expects buttons2v to be built.
    /// </summary>
    public TVBtnG GetBtnByXY(int X, int Y)
    {
        if (XCount < X || YCount < Y)
            return null;
        if (buttons2v.GetLength(1) < X || buttons2v.GetLength(0) < Y)
            return null;
        if (buttons2v[Y - 1, X - 1] && buttons2v[Y - 1, X - 1].gameObject.activeSelf)
        {
            return buttons2v[Y - 1, X - 1];
        }
        return null;
    }

    /// <summary>
    /// Scans the first row from the rightmost column leftward and returns the last active button,
    /// or null.
    /// </summary>
    public TVBtnG GetBestXBtn()
    {
        for (int i = buttons2v.GetLength(1); i > 0; i--)
        {
            if (buttons2v[0, i - 1] && buttons2v[0, i - 1].gameObject.activeSelf)
            {
                return buttons2v[0, i - 1];
            }
        }
        return null;
    }

    /// <summary>
    /// Scans the first column from the bottom row upward and returns the lowest active button, or
    /// null.
    /// </summary>
    public TVBtnG GetBestYBtn()
    {
        for (int i = buttons2v.GetLength(0); i > 0; i--)
        {
            if (buttons2v[i - 1, 0] && buttons2v[i - 1, 0].gameObject.activeSelf)
            {
                return buttons2v[i - 1, 0];
            }
        }
        return null;
    }

    float OnOpenClickTime = 0;
    float onOpenSinceStartup = 0f;
    /// <summary>
    /// Blocks key handling in Update for time seconds of real time, counted from this call.
    /// </summary>
    public void setOnOpenClickTime(float time)
    {
        OnOpenClickTime = time;
        onOpenSinceStartup = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// When true, Update ignores all keys, and refresh highlights with false as the third Choose
    /// argument.
    /// </summary>
    public bool StopReceivingTouch = false;
    KeyCode currentKey;
    private void Update()
    {
        // Global switch in UIControlG; when it is off nothing runs, not even updata.
        if (UIControlG.CanResponseKeyControlUITV == false)
        {
            return;
        }

        // In guide mode only the guide instance goes on.
        if (UIControlG.IsOnGuideControl)
        {
            //处于设置向导当中，忽略这层控制
            if (UIControlG.NowShowGuideControlUITV == null || UIControlG.NowShowGuideControlUITV != this)
            {
                return;
            }
        }

        // updata runs before the ownership check below, so outside guide mode it runs each frame
        // for every enabled instance, shown or not.
        if (updata != null)
        {
            updata();
        }

        if (UIControlG.IsOnGuideControl == false)
        {
            if (UIControlG.NowShowControlUITV == null || UIControlG.NowShowControlUITV != this)
            {
                return;
            }
        }

        // Suppression window set by setOnOpenClickTime.
        if (Time.realtimeSinceStartup - onOpenSinceStartup < OnOpenClickTime)
        {
            return;
        }
        if (StopReceivingTouch)
            return;


        //返回键
        if (GetKeyDownForChannel(KeyCode.Escape) || GetKeyDownForChannel(KeyCode.JoystickButton1))
        {
            // Back goes to the hooks first; if they do not handle it, the visible backBtn is
            // clicked through both FireClick and its onClick callbacks.
            if (onClickDoOther(enterKey.Back))
            {
                return;
            }
            else if (backBtn != null && backBtn.gobj.displayObject.gameObject.activeSelf)
            {
                backBtn.gobj.asButton.FireClick(false);
                backBtn.gobj.onClick.Call();
                return;
            }
        }


        // Direction keys are checked in the order up, down, left, right, and only one of them is
        // handled per frame.
        bool moved = false;
        //方向键

        if (GetKeyDownForChannel(KeyCode.UpArrow))
        {
            // A handled key ends the frame, so no movement, panel switch or Enter follows.
            if (onClickDoOther(enterKey.Up, "KeyDown"))
            {
                return;
            }
            else
            {
                moved = JudgeUp();
            }
        }
        else if (GetKeyDownForChannel(KeyCode.DownArrow))
        {
            if (onClickDoOther(enterKey.Down, "KeyDown"))
            {
                return;
            }
            else
            {
                moved = JudgeDown();
            }
        }
        else if (GetKeyDownForChannel(KeyCode.LeftArrow))
        {
            if (onClickDoOther(enterKey.Left, "KeyDown"))
            {
                return;
            }
            else
            {
                moved = JudgeLeft();
            }
        }
        else if (GetKeyDownForChannel(KeyCode.RightArrow))
        {
            if (onClickDoOther(enterKey.Right, "KeyDown"))
            {
                return;
            }
            else
            {
                moved = JudgeRight();
            }
        }


        // The stick is read only when no key moved the cursor and 0.4 seconds have passed since
        // timeCounting. A move restarts timeCounting, so holding the stick steps once every 0.4
        // seconds.
        if ((Time.realtimeSinceStartup - timeCounting) >= TimeTrigger && !moved)
        {
            if (GetKeyDownForHandle(KeyCode.UpArrow))
            {
                if (onClickDoOther(enterKey.Up))
                {
                    return;
                }
                else
                {
                    moved = JudgeUp();
                }
            }
            else if (GetKeyDownForHandle(KeyCode.DownArrow))
            {
                if (onClickDoOther(enterKey.Down))
                {
                    return;
                }
                else
                {
                    moved = JudgeDown();
                }
            }
            else if (GetKeyDownForHandle(KeyCode.LeftArrow))
            {
                if (onClickDoOther(enterKey.Left))
                {
                    return;
                }
                else
                {
                    moved = JudgeLeft();
                }
            }
            else if (GetKeyDownForHandle(KeyCode.RightArrow))
            {
                if (onClickDoOther(enterKey.Right))
                {
                    return;
                }
                else
                {
                    moved = JudgeRight();
                }
            }
        }


        //上下左右跳转面板的时间打断
        if (WillGoToControlUITVG != null)
        {
            // A Judge method found no target and named a neighbour panel: the highlight is
            // dropped, focus is handed over after 0.1 seconds, and Enter is skipped this frame.
            if (nowBtn != null)
            {
                nowBtn.Choose(false, true);
            }
            WaitForTimesChangeUiInPanel(0.1f, WillGoToControlUITVG);
            return;
        }

        // Only a move into a non-empty cell changes nowBtn and restarts timeCounting.
        if (buttons2v != null)
            if (nowY < buttons2v.GetLength(0) && nowX < buttons2v.GetLength(1))
                if (buttons2v[nowY, nowX])
                    if (moved)
                    {
                        if (nowBtn != buttons2v[nowY, nowX])
                        {
                            if (nowBtn)
                                nowBtn.Choose(false, true);
                            nowBtn = buttons2v[nowY, nowX];
                            nowBtn.Choose(true, true);
                        }

                        timeCounting = Time.realtimeSinceStartup;
                    }

        // Enter is accepted only on frames without movement; Return, the UIControlG DPAD_CENTER
        // key and JoystickButton0 all count.
        if (moved == false)
        {
            //Enter键
            if (GetKeyDownForChannel(KeyCode.Return) || GetKeyDownForChannel(UIControlG.DPAD_CENTER) || GetKeyDownForChannel(KeyCode.JoystickButton0))
            {
                if (onClickDoOther(enterKey.Enter))
                {
                    return;
                }
                else if (nowBtn)
                {
                    // The visual click runs only when the object is a button, but the onClick
                    // callbacks run either way.
                    if (nowBtn.gobj.asButton != null)
                    {
                        nowBtn.gobj.asButton.FireClick(false);
                    }
                    nowBtn.gobj.onClick.Call();
                }
            }
        }
        else
        {
            // A move plays the onMove sound.
            AudioManager.GetInstance().PlaySound("onMove");
        }
    }
    /// <summary>
    /// Moves the cursor as if an arrow key had been pressed, but skips the onClickDoOther hooks,
    /// the input gates and the sound. A neighbour panel named by a Judge method is left pending for
    /// the next Update.
    /// </summary>
    public void simulationKey(KeyCode key)
    {
        bool moved = false;
        //方向键
        if (key == KeyCode.UpArrow)
        {
            moved = JudgeUp();
        }
        else if (key == KeyCode.DownArrow)
        {
            moved = JudgeDown();
        }
        else if (key == KeyCode.LeftArrow)
        {
            moved = JudgeLeft();
        }
        else if (key == KeyCode.RightArrow)
        {
            moved = JudgeRight();
        }

        if (moved == true)
        {
            if (nowBtn != buttons2v[nowY, nowX])
            {
                if (nowBtn)
                    nowBtn.Choose(false, true);
                nowBtn = buttons2v[nowY, nowX];
                nowBtn.Choose(true, true);
            }

            timeCounting = Time.realtimeSinceStartup;
        }
    }



    /// <summary>
    /// Each Judge method changes only nowX/nowY and returns true on a move; updating nowBtn is left
    /// to the caller.
    /// </summary>
    bool JudgeLeft()
    {
        bool moved = false;
        //buttons2v[nowY, nowX - 1]数组越界
        if (buttons2v == null || buttons2v.GetLength(1) < 1 || buttons2v.GetLength(0) < 1)
            return moved;

        // AppointLeftBtn is a 1-based position in buttons: -1 means no appointment, and 0 blocks
        // movement to the left altogether.
        if (nowBtn && nowBtn.AppointLeftBtn != -1 && buttons.Count >= nowBtn.AppointLeftBtn)
        {
            if (nowBtn.AppointLeftBtn == 0)
            {
                return moved;
            }
            // Turns the position into a cell. With XCount = 3, position 5 gives x = 2 and y = 1,
            // raised to y = 2, so the cell is (1,1), which is buttons[4]. Position 6 gives x = 0,
            // so x = 3 and y = 2, and the cell is (2,1), which is buttons[5].
            int x = nowBtn.AppointLeftBtn % XCount;
            int y = nowBtn.AppointLeftBtn / XCount;
            if (x > 0)
                y += 1;
            else
                x = XCount;

            x--;
            y--;
            // An appointed target that is inactive, not choosable or the current button falls
            // through to the normal search.
            if (buttons2v[y, x] && buttons2v[y, x].isActiveAndEnabled && nowBtn != buttons2v[y, x] && buttons2v[y, x].canchoose)
            {
                moved = true;
                nowX = x;
                nowY = y;
                return moved;
            }
        }
        if (onlyDoAppointMove)
        {
            return moved;
        }

        // Looks for the nearest active, choosable cell to the left in the same row.
        for (int i = 1; nowX - i >= 0; i++)
        {
            if (buttons2v[nowY, nowX - i] && buttons2v[nowY, nowX - i].isActiveAndEnabled && nowBtn != buttons2v[nowY, nowX - i] && buttons2v[nowY, nowX - i].canchoose)
            {
                moved = true;
                nowX = nowX - i;
                return moved;
            }
        }

        // Irregular mode goes on into earlier rows: it finishes the current row first, then scans
        // each row above from its right end. It does not check canchoose.
        if (moved == false && IrregularArray)
        {
            for (int i = 0; nowY - i >= 0; i++)
            {
                int beginleft = XCount - 1;
                if (i == 0)
                    beginleft = nowX - 1;
                for (int j = beginleft; j >= 0; j--)
                {
                    if (buttons2v[nowY - i, j] && buttons2v[nowY - i, j].isActiveAndEnabled)
                    {
                        nowY = nowY - i;
                        nowX = j;
                        moved = true;
                        return moved;
                    }
                }
            }
        }

        // Reached only when nothing was found. A neighbour panel takes priority over wrapping, and
        // a target already pending is not replaced.
        if (moved == false && leftControl != null)
        {
            if (WillGoToControlUITVG == null)
            {
                WillGoToControlUITVG = leftControl;
            }
            return false;
        }
        else if (nowBtn && nowBtn.canEndToEnd == true)
        {
            // Wrap-around scans the current row from its right end toward nowBtn and takes the
            // first active cell; canchoose is not checked.
            for (int i = 1; (buttons2v.GetLength(1) - i) >= 0; i++)
            {
                if (buttons2v[nowY, (buttons2v.GetLength(1) - i)] == nowBtn)
                    break;

                if (buttons2v[nowY, (buttons2v.GetLength(1) - i)] && buttons2v[nowY, (buttons2v.GetLength(1) - i)].isActiveAndEnabled)
                {
                    nowX = (buttons2v.GetLength(1) - i);
                    moved = true;
                    return moved;
                }
            }
        }
        return moved;
    }

    /// <summary>
    /// Mirrors JudgeLeft, with the appointed target taken from AppointRightBtn.
    /// </summary>
    bool JudgeRight()
    {
        bool moved = false;
        if (buttons2v == null || buttons2v.GetLength(1) < 1 || buttons2v.GetLength(0) < 1)
            return moved;


        if (nowBtn && nowBtn.AppointRightBtn != -1 && buttons.Count >= nowBtn.AppointRightBtn)
        {
            if (nowBtn.AppointRightBtn == 0)
            {
                return moved;
            }
            int x = nowBtn.AppointRightBtn % XCount;
            int y = nowBtn.AppointRightBtn / XCount;
            if (x > 0)
                y += 1;
            else
                x = XCount;
            x--;
            y--;
            if (buttons2v[y, x] && buttons2v[y, x].isActiveAndEnabled && nowBtn != buttons2v[y, x] && buttons2v[y, x].canchoose)
            {
                moved = true;
                nowX = x;
                nowY = y;
                return moved;
            }
        }


        if (onlyDoAppointMove)
        {
            return moved;
        }

        for (int i = 1; nowX + i < buttons2v.GetLength(1); i++)
        {
            if (buttons2v[nowY, nowX + i] && buttons2v[nowY, nowX + i].isActiveAndEnabled && nowBtn != buttons2v[nowY, nowX + i] && buttons2v[nowY, nowX + i].canchoose)
            {
                moved = true;
                nowX = nowX + i;
                return moved;
            }
        }

        // Irregular mode scans the rest of the current row, then each later row starting from
        // column 0.
        if (moved == false && IrregularArray)
        {
            for (int i = 0; (nowY + i) < buttons2v.GetLength(0); i++)
            {
                int beginright = 0;
                if (i == 0)
                    beginright = nowX + 1;
                for (int j = beginright; j < XCount; j++)
                {
                    if (buttons2v[nowY + i, j] && buttons2v[nowY + i, j].isActiveAndEnabled)
                    {
                        nowY = nowY + i;
                        nowX = j;
                        moved = true;
                        return moved;
                    }
                }
            }
        }

        if (moved == false && rightControl != null)
        {
            if (WillGoToControlUITVG == null)
            {
                WillGoToControlUITVG = rightControl;
            }
            return false;
        }
        else if (nowBtn && nowBtn.canEndToEnd == true)
        {
            // Wrap-around tries only column 0 of the current row; if that cell is empty, inactive
            // or the current button, there is no move.
            if (buttons2v[nowY, 0] && buttons2v[nowY, 0].isActiveAndEnabled)
            {
                if (nowBtn != null && nowBtn == buttons2v[nowY, 0])
                    return moved;
                moved = true;
                nowX = 0;
                return moved;
            }
        }
        return moved;
    }

    /// <summary>
    /// Up has no wrap-around: after the column scan and the irregular search, only the up neighbour
    /// panel is left.
    /// </summary>
    bool JudgeUp()
    {

        bool moved = false;
        if (buttons2v == null || buttons2v.GetLength(1) < 1 || buttons2v.GetLength(0) < 1)
            return moved;

        if (nowBtn && nowBtn.AppointUpBtn != -1 && buttons.Count >= nowBtn.AppointUpBtn)
        {
            if (nowBtn.AppointUpBtn == 0)
            {
                return moved;
            }
            int x = nowBtn.AppointUpBtn % XCount;
            int y = nowBtn.AppointUpBtn / XCount;
            if (x > 0)
                y += 1;
            else
                x = XCount;
            x--;
            y--;
            if (buttons2v[y, x] && buttons2v[y, x].isActiveAndEnabled && nowBtn != buttons2v[y, x] && buttons2v[y, x].canchoose)
            {
                moved = true;
                nowX = x;
                nowY = y;
                return moved;
            }
        }


        if (onlyDoAppointMove)
        {
            return moved;
        }

        // Scans the column upward and stops at the first active, choosable cell, skipping cells
        // that are not choosable.
        for (int i = 1; (nowY - i) >= 0; i++)
        {
            if (buttons2v[nowY - i, nowX] && buttons2v[nowY - i, nowX].isActiveAndEnabled && nowBtn != buttons2v[nowY - i, nowX])
            {
                if (buttons2v[nowY - i, nowX].canchoose)
                {
                    moved = true;
                    nowY = nowY - i;
                    break;
                }
            }
            else
                continue;
        }

        // Irregular mode picks the leftmost active button of the nearest row above that has one,
        // ignoring canchoose.
        if (!moved)
            if (IrregularArray)
                for (int i = 1; (nowY - i) >= 0; i++)
                {
                    for (int j = 0; j < XCount; j++)
                    {
                        if (buttons2v[nowY - i, j] && buttons2v[nowY - i, j].isActiveAndEnabled)
                        {
                            nowY = nowY - i;
                            nowX = j;
                            moved = true;
                            return moved;
                        }
                    }
                }

        if (moved == false && upControl != null)
        {
            if (WillGoToControlUITVG == null)
            {
                WillGoToControlUITVG = upControl;
            }
            return false;
        }

        return moved;
    }

    bool JudgeDown()
    {

        bool moved = false;
        if (buttons2v == null || buttons2v.GetLength(1) < 1 || buttons2v.GetLength(0) < 1)
            return moved;

        if (nowBtn && nowBtn.AppointDownBtn != -1 && buttons.Count >= nowBtn.AppointDownBtn)
        {
            if (nowBtn.AppointDownBtn == 0)
            {
                return moved;
            }
            int x = nowBtn.AppointDownBtn % XCount;
            int y = nowBtn.AppointDownBtn / XCount;
            if (x > 0)
                y += 1;
            else
                x = XCount;
            x--;
            y--;
            // Unlike the other directions, a target that is the current button ends the search
            // with no move, while a target that is not choosable falls through.
            if (buttons2v[y, x] && buttons2v[y, x].isActiveAndEnabled)
            {
                if (nowBtn == buttons2v[y, x])
                {
                    return false;
                }
                if (buttons2v[y, x].canchoose)
                {
                    moved = true;
                    nowX = x;
                    nowY = y;
                    return moved;
                }
            }
        }


        if (onlyDoAppointMove)
        {
            return moved;
        }

        for (int i = 1; (nowY + i) < buttons2v.GetLength(0); i++)
        {
            if (buttons2v[nowY + i, nowX] && buttons2v[nowY + i, nowX].isActiveAndEnabled && nowBtn != buttons2v[nowY + i, nowX])
            {
                if (buttons2v[nowY + i, nowX].canchoose)
                {
                    moved = true;
                    nowY = nowY + i;
                    break;
                }
            }
            else
                continue;
        }

        // In each lower row this takes the first active button at or to the right of nowX, or else
        // the rightmost one to its left: with nowX = 2 and active cells at columns 0 and 1, x
        // becomes 1.
        if (!moved)
            if (IrregularArray)
                for (int i = 1; (nowY + i) < YCount; i++)
                {
                    bool find = false;
                    int index = 0;
                    for (int j = 0; j < XCount; j++)
                    {
                        if (buttons2v[nowY + i, j] && buttons2v[nowY + i, j].isActiveAndEnabled)
                        {
                            find = true;
                            index = j;
                            if (index >= nowX)
                            {
                                nowY = nowY + i;
                                nowX = j;
                                moved = true;
                                return moved;
                            }
                        }
                    }
                    if (find)
                    {
                        nowY = nowY + i;
                        nowX = index;
                        moved = true;
                        return moved;
                    }
                }

        if (moved == false && downControl != null)
        {
            if (WillGoToControlUITVG == null)
            {
                WillGoToControlUITVG = downControl;
            }
            return false;
        }

        // Last fallback, for a shorter next row. With XCount = 3 and seven buttons, a cursor at
        // nowX = 2, nowY = 1 finds cell (2,2) empty; this scan then moves left along row 2 and
        // lands on column 0.
        if (moved == false && nowBtn)
        {
            int more = 1;
            if (nowY + 1 < buttons2v.GetLength(0))
                for (; nowX - more >= 0; more++)
                {
                    if (buttons2v[nowY + 1, nowX - more] && buttons2v[nowY + 1, nowX - more].isActiveAndEnabled && buttons2v[nowY + 1, nowX - more].canchoose)
                    {
                        moved = true;
                        nowY = nowY + 1;
                        nowX = nowX - more;
                        return moved;
                    }
                }
        }
        return moved;
    }



    /// <summary>
    /// Per-key hooks called by onClickDoOther when no earlier mode took the key; a non-null hook
    /// makes the key count as handled.
    /// </summary>
    public Action upAction;
    public Action downAction;
    public Action leftAction;
    public Action rightAction;
    public Action backAction;

    /// <summary>
    /// Called every frame by Update after the global and guide checks.
    /// </summary>
    public Action updata;


    public Action onAddOtherUI;


    /// <summary>
    /// OnPanelChange and OnPanelBack restart timeCounting before calling these, so keys arriving
    /// right after the change are debounced.
    /// </summary>
    public Action onPanelBack;
    public Action onPanelChange;
    public void OnPanelChange()
    {
        timeCounting = Time.realtimeSinceStartup;
        if (onPanelChange != null)
        {
            onPanelChange();
        }
    }
    public void OnPanelBack()
    {
        timeCounting = Time.realtimeSinceStartup;
        if (onPanelBack != null)
        {
            onPanelBack();
        }
    }

    public bool leftrightequalupdown = false;

    /// <summary>
    /// Grid size in columns and rows; refresh does nothing while either is below 1.
    /// </summary>
    public int XCount = 0;
    public int YCount = 0;
    /// <summary>
    /// 0-based default cursor cell, used by Reset, OnEnable and refreshButtonsTable.
    /// </summary>
    public int XInit = 0;
    public int YInit = 0;

    /// <summary>
    /// 0-based cursor column and row into buttons2v; they can point at an empty cell until a move
    /// or refresh settles them.
    /// </summary>
    int nowX = 0;
    int nowY = 0;
    public TVBtnG nowBtn;


    /// <summary>
    /// Rebuilt from scratch by each refresh and indexed [row, column].
    /// </summary>
    TVBtnG[,] buttons2v;

    /// <summary>
    /// Lets the Judge methods continue into other rows when the current row or column has no
    /// target.
    /// </summary>
    public bool IrregularArray = false;
    /// <summary>
    /// Neighbour panel that takes focus after a failed move in that direction.
    /// </summary>
    public ControlUITVG upControl;

    public ControlUITVG downControl;
    public ControlUITVG leftControl;
    public ControlUITVG rightControl;

    /// <summary>
    /// Chooses whether the panel switch uses changeTopUI or changeUIInPanel.
    /// </summary>
    public bool changtopuitv = false;

    public enum enterKey
    {
        Up,
        Down,
        Left,
        Right,
        Enter,
        Back
    }

    public GameObject OnClickToOtherBtn;
    public ControlUITVG WhereToMeControlUITVG;
    /// <summary>
    /// Set by a Judge method after a failed move and consumed by Update, which starts the switch
    /// coroutine.
    /// </summary>
    ControlUITVG WillGoToControlUITVG = null;

    Coroutine WaitChangeUiInPanel = null;
    /// <summary>
    /// 中文：对于一个uicontrol中带的按钮在开始游戏后还没有点击，直接进入第2个界面，返回的话，会回到第一个界面，原因是在第一个界面选中的状态现在仅仅是保存在内存中，
    ///       并没有记录下来，如果需要记录下来，则需要调用该方法来保存
    /// </summary>
    /// <param name="timelength">Timelength.</param>
    /// <param name="co">Co.</param>
    public void WaitForTimesChangeUiInPanel(float timelength, ControlUITVG co)
    {
        // Clears the pending target and cancels any earlier switch still waiting, so only the
        // latest one runs.
        WillGoToControlUITVG = null;
        if (WaitChangeUiInPanel != null)
            StopCoroutine(WaitChangeUiInPanel);
        WaitChangeUiInPanel = StartCoroutine(WaitForTimesChangeUI(timelength, co));
    }
    private IEnumerator WaitForTimesChangeUI(float timelength, ControlUITVG co)
    {
        // WaitForSeconds counts scaled game time, unlike the realtime stamps used elsewhere in
        // this class.
        yield return new WaitForSeconds(timelength);

        WillGoToControlUITVG = null;

        if (co.gameObject != null)
        {
            if (UIControlG.IsOnGuideControl || UIControlG.NowShowControlUITV == this)//相等这个条件加上是因为 切换UI导致此UI界面的update中已经切换了UITV
            {
                // A target with no buttons is never focused.
                if (co.buttons.Count > 0)
                {
                    // The target's initial column becomes 0 when its first button is active, and 1
                    // otherwise.
                    if (co.buttons[0].gameObject.activeSelf)
                    {
                        co.XInit = 0;
                    }
                    else
                    {
                        co.XInit = 1;
                    }
                    // A target that does not remember its last button starts from its initial
                    // cell.
                    if (!co.isGetOldBut)
                        co.Reset();

                    if (changtopuitv)
                        UIControlG.GetInstance().changeTopUI(co.gameObject);
                    else
                        UIControlG.GetInstance().changeUIInPanel(co.gameObject);
                }
            }
        }
    }
}
