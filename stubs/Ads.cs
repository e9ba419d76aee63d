// Stand-in for the ad service: ads are not rebuilt, so showing and hiding them does nothing.
public static class HideAd
{
    public static void DoHideAd() { }
}

public static class ShowAd
{
    public static void DoShowAdEndScreen() { }
}
