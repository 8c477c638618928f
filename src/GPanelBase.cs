/*
 * Wraps a FairyGUI component for scripts: Init stores it, and the helpers read or change its
 * controllers, its visibility and its lifetime.
 */
using FairyGUI;
using UnityEngine;

//FairyGUI组件的脚本基类：Init时拿到组件，gcom就是它
public class GPanelBase
{
    public GComponent gcom;

    public GameObject gameObject
    {
        get { return gcom.displayObject.gameObject; }
    }

    public Transform transform
    {
        // Returns null once the component is missing or disposed, and callers use this as the
        // is-open test; gameObject has no such check.
        get { return gcom == null || gcom.isDisposed ? null : gcom.displayObject.gameObject.transform; }
    }

    public virtual void Init(GComponent c)
    {
        gcom = c;
    }

    public void SetControllerState(string name, int index)
    {
        gcom.GetController(name).selectedIndex = index;
    }

    public int GetControllerIndex(string name)
    {
        return gcom.GetController(name).selectedIndex;
    }

    //组件脚本里直接用的Instantiate，交给UnityEngine.Object
    public static Object Instantiate(Object original)
    {
        return Object.Instantiate(original);
    }

    //显示或隐藏组件
    public virtual void Show(bool b)
    {
        gcom.visible = b;
    }

    public virtual void Dispose()
    {
        // Because gcom is cleared afterwards, Dispose can run twice without error.
        if (gcom != null && !gcom.isDisposed)
        {
            gcom.Dispose();
        }
        gcom = null;
    }
}
