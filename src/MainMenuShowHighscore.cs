/*
 * Shows the stored highscore as a time on this object's GUIText at scene start, and shows a dashed
 * placeholder when the stored value is zero.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MainMenuShowHighscore : MonoBehaviour
{
    public GUIText txtHighscoreCaption;
    
    public MainMenuShowHighscore()
    {
    }

    public virtual void Start()
    {
        float highscore;
        highscore = Preferences.getCurrentHighscore();
        if (highscore == 0)
        {
            GetComponent<GUIText>().text = "--:--.--";
        }
        else
        {
            GetComponent<GUIText>().text = FormatSeconds(highscore);
        }
    }
    
    public static string FormatSeconds(float elapsed)
    {
        int hundredths;
        // Truncates to whole hundredths and splits them; for example, 75.456 becomes 7545, which
        // gives 1 minute, 15 seconds and 45 hundredths, so "01:15.45".
        hundredths = (int)(elapsed * 100);
        int minutes;
        minutes = hundredths / 6000;
        int secs;
        secs = hundredths % 6000 / 100;
        int hunds;
        hunds = hundredths % 100;
        return string.Format("{0:00}:{1:00}.{2:00}", minutes, secs, hunds);
    }
}
