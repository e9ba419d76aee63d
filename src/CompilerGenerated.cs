namespace CompilerGenerated
{
    /// <summary>
    /// A menu item's action: a method that gives the coroutine to run, or null for none.
    /// </summary>
    public delegate System.Collections.IEnumerator MenuAction();
}
