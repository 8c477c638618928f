/*
 * Destroys this camera object on wake whenever a GameManager instance already exists.
 */
using UnityEngine;

public class EditorCamera : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        if (GameManager.GetInstance() != null)
        {
            DestroyImmediate(gameObject);
        }
    }

    void Start()
    {

    }
}
