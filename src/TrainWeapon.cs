/*
 * Moves a training projectile's GObject toward targetpos and then removes it. Start picks one
 * coroutine by weapon type; any other type leaves the object untouched. gobj and targetpos must be
 * set before Start runs. Both paths move at 600 units per second and turn the sprite toward the
 * target. A bow then fades out, while a line shows a hit effect on the train detail panel for two
 * seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using FairyGUI;
public class TrainWeapon : MonoBehaviour
{
    public GObject gobj;
    public WeaponType type;
    public Vector3 targetpos;
    // Use this for initialization
    void Start()
    {
        switch (type)
        {
            case WeaponType.BOW:
                StartCoroutine(BowUpdate());
                break;
            case WeaponType.LINE:
                StartCoroutine(LineUpdate());
                break;
        }

    }

    void Update()
    {
        
    }

    IEnumerator BowUpdate()
    {
        SpriteRenderer sr = transform.GetComponentInChildren<SpriteRenderer>();
        // Steps once per fixed update and stops within 10 units of the target rather than landing
        // exactly on it.
        while (Vector3.Distance(gobj.position, targetpos) > 10f)
        {
            Vector3 dir = (targetpos - gobj.position).normalized;
            gobj.position += dir * Time.deltaTime * 600;
            // Keeps the forward axis and points the transform's up axis along the movement
            // direction.
            transform.rotation = Quaternion.LookRotation(transform.forward, dir);
            yield return new WaitForFixedUpdate();
        }

        // The arrow stays fully visible for one second before fading.
        yield return new WaitForSeconds(1f);
        // Each step moves alpha a fraction Time.deltaTime * 2 toward 0, an easing decay, until
        // alpha drops below 0.01.
        while (sr.color.a > 0.01f)
        {
            sr.color = Color.Lerp(sr.color, new Color(1, 1, 1, 0), Time.deltaTime * 2);
            yield return new WaitForFixedUpdate();
        }

        gobj.Dispose();
    }



    IEnumerator LineUpdate()
    {
        SpriteRenderer sr = transform.GetComponentInChildren<SpriteRenderer>();
        while (Vector3.Distance(gobj.position, targetpos) > 10f)
        {
            Vector3 dir = (targetpos - gobj.position).normalized;
            gobj.position += dir * Time.deltaTime * 600;
            transform.rotation = Quaternion.LookRotation(transform.forward, dir);
            yield return new WaitForFixedUpdate();
        }

        // The effect host sits where the projectile stopped, with its pivot at the bottom centre,
        // and is parented to the detail panel.
        GGraph fxgraph = new GGraph();
        fxgraph.position = gobj.position;
        fxgraph.SetPivot(0.5f, 1);
        TrainDetailPanel.GetInstance().gcom.AddChild(fxgraph);

        GameObject fxprefab = Resources.Load("sgry/fx/hitfx09") as GameObject;
        GameObject fx = GameObject.Instantiate(fxprefab);
        // The instantiated effect is scaled by 100 on each axis before it is wrapped for FairyGUI.
        fx.transform.localScale = new Vector3(100, 100, 100);

        GoWrapper go = new GoWrapper(fx);
        fxgraph.SetNativeObject(go);
        // The projectile is hidden while the effect plays, and both are disposed after two
        // seconds.
        gobj.visible = false;
        yield return new WaitForSeconds(2);
        fxgraph.Dispose();
        gobj.Dispose();
    }
}
