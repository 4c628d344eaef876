/*
 * Holds a target and level in static fields, and Start keeps this object alive through scene
 * loads.
 */
using UnityEngine;

public class TargetHolder : MonoBehaviour
{

    public static Target target;

    public static int level;

    void Start()
    {
        DontDestroyOnLoad(this);
    }
}
