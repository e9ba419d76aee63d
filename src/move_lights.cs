/*
 * While Jump is held, pushes this object's rigidbody along +Z with force power on every physics
 * step.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class move_lights : MonoBehaviour
{
    public float power;
    
    public move_lights()
    {
        power = 5000f;
    }
    
    public virtual void Start()
    {
    }
    
    public virtual void FixedUpdate()
    {
        if (Input.GetButton("Jump"))
            gameObject.rigidbody.AddForce(new Vector3(0f, 0f, power));
    }
}
