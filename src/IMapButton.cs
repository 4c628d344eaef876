/*
 * Base class for map objects that have a collider and react to clicks through OnClick.
 */
using UnityEngine;


[RequireComponent(typeof(Collider))]
public abstract class IMapButton : MonoBehaviour
{
    public abstract void OnClick();
}
