/*
 * Disposes a GObject after a delay by running a coroutine on this component; WaitForSeconds counts
 * scaled time, so a timeScale of 0 holds the object.
 */
using System.Collections;
using FairyGUI;
using UnityEngine;

/// <summary>
/// 挂在说话泡泡等临时UI上：过几秒把它销毁
/// </summary>
public class WaitDispose : MonoBehaviour
{
    public void StartDispose(GObject obj, float sec)
    {
        StartCoroutine(DisposeLater(obj, sec));
    }

    IEnumerator DisposeLater(GObject obj, float sec)
    {
        yield return new WaitForSeconds(sec);
        obj.Dispose();
    }
}
