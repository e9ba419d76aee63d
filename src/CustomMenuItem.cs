using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class CustomMenuItem
{
    public string caption;

    public CompilerGenerated.l action;

    public CustomMenuItem(object captionArg, object actionArg)
    {
		// This placeholder is always replaced at the end of the constructor.
		action = new CompilerGenerated.l(() => null);
        CustomMenuItem customMenuItem = this;
        object obj = captionArg;
        if (!(captionArg is string))
        {
            // Captions arrive untyped and are converted at runtime when they are not already
            // strings.
            obj = RuntimeServices.Coerce(obj, typeof(string));
        }
        customMenuItem.caption = (string)obj;
        CustomMenuItem customMenuItem2 = this;
        object obj2 = actionArg;
        if (!(actionArg is CompilerGenerated.l))
        {
            // The action must be, or be convertible to, the l delegate type; otherwise conversion
            // fails.
            obj2 = RuntimeServices.Coerce(obj2, typeof(CompilerGenerated.l));
        }
        customMenuItem2.action = (CompilerGenerated.l)obj2;
    }
}
