/*
 * Holds a serializable menu group with an id, caption, selection index and action, and turns its
 * items into an array of their captions.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CustomMenuGroup
{
    public string id;

    public string caption;

    public CustomMenuItem[] menuItems;

    public int selectedIndex;

    public object action;

    public virtual string[] getMenuItemAsString()
    {
        // The result has one slot per item and keeps item order, so a position here is also the
        // item's index.
        string[] result = new string[menuItems.Length];
        for (int i = 0; i < menuItems.Length; i++)
        {
            result[i] = menuItems[i].caption;
        }
        return result;
    }
}
