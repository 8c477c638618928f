/*
 * A Unity component that calls whatever delegates are assigned to OnUpdate and OnFixedUpdate on
 * each frame and physics tick.
 */
using System;
using UnityEngine;

//把普通类的Update/FixedUpdate挂到一个GameObject上，也用来跑协程
public class MonoComponent : MonoBehaviour
{
    public Action OnUpdate;
    public Action OnFixedUpdate;

    void Update()
    {
        if (OnUpdate != null)
        {
            OnUpdate();
        }
    }

    void FixedUpdate()
    {
        if (OnFixedUpdate != null)
        {
            OnFixedUpdate();
        }
    }
}
