/*
 * Defines a component whose constructor and Start method both have empty bodies.
 */
using UnityEngine;

public class _Loader : MonoBehaviour
{
    public _Loader()
    {
    }

    void Start()
    {

    }
}
