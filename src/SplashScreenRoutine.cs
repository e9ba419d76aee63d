/*
 * Loads the main_menu_desk scene as soon as this component's Start runs.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class SplashScreenRoutine : MonoBehaviour
{
    public virtual void Start()
    {
        Application.LoadLevel("main_menu_desk");
    }

    public virtual void Main()
    {
    }
}
