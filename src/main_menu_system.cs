/*
 * Runs the main menu: the labels come from ButtonNames, OnGUI draws them as buttons, and Update
 * moves a highlight with the vertical axis and fires the highlighted entry on Fire1. ClickedButton
 * maps entry 0 to the gameplay scene, entry 1 to the input selection scene and entry 2 to
 * quitting, and the first two fade in a loading overlay.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class main_menu_system : MonoBehaviour
{
    public string[] ButtonNames;
    public GUISkin NormalSkin;
    public GUISkin ClickedSkin;
    private bool Submited;
    private bool[] ActiveButton;
    /// <summary>
    /// Index of the highlighted entry in ButtonNames; it wraps at both ends.
    /// </summary>
    private int selectedIndex;
    /// <summary>
    /// Set after each step so a held stick moves one entry per push; cleared when the axis returns
    /// within plus or minus 0.2.
    /// </summary>
    private bool JoystickMoveLock;
    public Vector2 pos;
    public int vertical_offset;
    public int vertical_spacing;
    private bool isLoading;
    public GUITexture guiLoadingText;
    public GUITexture guiLoadingBg;
    
    public main_menu_system()
    {
        vertical_offset = 80;
        vertical_spacing = 120;
    }
    
    public virtual void Start()
    {
        // ButtonNames must be set before Start and must not be empty, because OnGUI indexes it
        // with selectedIndex.
        ActiveButton = new bool[ButtonNames.Length];
        vertical_spacing = 160;
        // With a screen height of 720 the first button sits at 360 - 160 + 20 = 220, and each next
        // one 160 lower.
        vertical_offset = Screen.height / 2 - vertical_spacing + 20;
        isLoading = false;
        
        // Fading text
        Color color;
        int alpha;
        alpha = 0;
        color = guiLoadingText.color;
        color.a = alpha;
        guiLoadingText.color = color;
        
        // Fading bg
        Color color2;
        int alpha2;
        alpha2 = 0;
        color2 = guiLoadingBg.color;
        color2.a = alpha2;
        guiLoadingBg.color = color2;
    }
    
    public virtual void OnGUI()
    {
        // Focus is looked up by control name, so the entries in ButtonNames must be distinct.
        GUI.FocusControl(ButtonNames[selectedIndex]);
        int i;
        i = 0;
        while (i < ButtonNames.Length)
        {
          GUI.SetNextControlName(ButtonNames[i]);
          if (ActiveButton[i])
          {
              GUI.skin = ClickedSkin;
          }
          else
          {
              GUI.skin = NormalSkin;
          }
          // The click result is not read, so only Fire1 in Update fires an entry.
          GUI.Button(new Rect(Screen.width / 2 + pos.x, vertical_offset + i * vertical_spacing + pos.y, 100, 20), ButtonNames[i]);
          i++;
        }
    }
    
    public virtual void Update()
    {
        // Since the Input Manager sends a pacakge of "0" when not holding down the joystick direction,
        // we need to decouple it from the number of 
        if (!JoystickMoveLock)
        {
            if (Input.GetButtonDown("Fire1"))
            {
                // Submited is never cleared in this class, so after any choice the highlight stays
                // where it is.
                ActiveButton[selectedIndex] = true;
                Submited = true;
                ClickedButton(selectedIndex);
            }
            
            // Up lowers the index and wraps; with three entries, 0 goes to 2, and down from 2 goes
            // back to 0.
            if (Input.GetAxisRaw("Vertical") > 0.2f)
            {
                if (!Submited)
                {
                    JoystickMoveLock = true;
                    selectedIndex--;
                    if (selectedIndex < 0)
                    {
                        selectedIndex = ButtonNames.Length - 1;
                    }
                }
            }
            if (Input.GetAxisRaw("Vertical") < -0.2f)
            {
                if (!Submited)
                {
                    JoystickMoveLock = true;
                    selectedIndex++;
                    if (selectedIndex > ButtonNames.Length - 1)
                    {
                        selectedIndex = 0;
                    }
                }
            }
        }
        
        if (!(Input.GetAxisRaw("Vertical") > 0.2f) &&
            !(Input.GetAxisRaw("Vertical") < -0.2f))
        {
          JoystickMoveLock = false;
        }
        
        // While loading, the background fades from 0.3 toward 0.7 at 0.8 per second, about half a
        // second.
        if (isLoading &&
            !(guiLoadingBg.color.a >= 0.7f))
        {
            float alpha;
            Color color;
            alpha = (guiLoadingBg.color.a + (Time.deltaTime * 0.8f));
            color = guiLoadingBg.color;
            color.a = alpha;
            guiLoadingBg.color = color;
        }
    }
    
    /// <summary>
    /// Any choice other than 0, 1 or 2 is only printed.
    /// </summary>
    public virtual void ClickedButton(int choice)
    {
        MonoBehaviour.print(RuntimeServices.op_Addition("Clicked button ", choice));
        if (choice == 0)
        {
            isLoading = true;
            
            // Text
            float textAlpha;
            Color textColor;
            textAlpha = 1f;
            textColor = guiLoadingText.color;
            textColor.a = textAlpha;
            guiLoadingText.color = textColor;
            
            // Loading BG
            float bgAlpha;
            Color bgColor;
            bgAlpha = 0.3f;
            bgColor = guiLoadingBg.color;
            bgColor.a = bgAlpha;
            guiLoadingBg.color = bgColor;
            
            Application.LoadLevel("main_gameplay");
        }
        else if (choice == 1)
        {
            isLoading = true;
            
            // Text
            float textAlpha;
            Color textColor;
            textAlpha = 1f;
            textColor = guiLoadingText.color;
            textColor.a = textAlpha;
            guiLoadingText.color = textColor;

            // Loading BG
            float bgAlpha;
            Color bgColor;
            bgAlpha = 0.3f;
            bgColor = guiLoadingBg.color;
            bgColor.a = bgAlpha;
            guiLoadingBg.color = bgColor;
            
            Application.LoadLevel("input_selection");
        }
        else if (choice == 2)
        {
            // Quits the built player; the editor ignores this call.
            Application.Quit();
        }
    }
}
