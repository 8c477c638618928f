/*
 * Holds five public animation clip names, each with a default, editable per object.
 */
using UnityEngine;

public class CustomAnimation : MonoBehaviour
{
    public string attanim = "attack1";

    public string skillanim = "attack2";

    public string buffanim = "attack3";

    public string specialanim = "closeattack";

    public string skill2anim = "attack4";
    
}
