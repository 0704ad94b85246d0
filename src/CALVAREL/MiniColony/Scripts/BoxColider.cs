/*
 * Turns its object into a light, damped physics body tagged "Cone" and detaches it from its
 * parent.
 */
using System;
using UnityEngine;

[Serializable]
public class BoxColider : MonoBehaviour
{
    public void Start()
    {
        base.transform.tag = "Cone";
        base.rigidbody.drag = 1f;
        base.rigidbody.mass = 0.2f;
        base.transform.parent = null;
    }

    public void Update()
    {
    }
}
