/*
 * Builds a menu item from loosely typed arguments, using Boo runtime coercion to turn the caption
 * into a string and the action into the MenuAction delegate.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CustomMenuItem
{
    public string caption;

    public CompilerGenerated.MenuAction action;

    public CustomMenuItem(object captionArg, object actionArg)
    {
		// A delegate returning null stands in until the argument below has been converted and
		// assigned.
		action = new CompilerGenerated.MenuAction(() => null);
        object captionValue = captionArg;
        if (!(captionArg is string))
        {
            // Any caption that is not already a string goes through runtime coercion, and the cast
            // below then needs that coercion to yield a string.
            captionValue = RuntimeServices.Coerce(captionValue, typeof(string));
        }
        caption = (string)captionValue;
        object actionValue = actionArg;
        if (!(actionArg is CompilerGenerated.MenuAction))
        {
            // The action must be, or be convertible to, the MenuAction delegate type; otherwise
            // conversion fails.
            actionValue = RuntimeServices.Coerce(actionValue, typeof(CompilerGenerated.MenuAction));
        }
        action = (CompilerGenerated.MenuAction)actionValue;
    }
}
