/*
 * Spins its object about the Y axis at two degrees per second, scaled by the frame time.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class main_menu_rotate_bg : MonoBehaviour {
    public main_menu_rotate_bg () {
    }
    
    public virtual void Start () {
    }
    
    public virtual void Update () {
        transform.Rotate(0, Time.deltaTime * 2, 0);
    }
}
