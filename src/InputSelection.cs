/// <summary>
/// Setup screen: each press of Space or joystick button 0 claims the first free player slot for
/// that device, and a second press releases it. Play starts only when both slots are filled.
/// </summary>
[System.Serializable]
public class InputSelection : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUITexture _imgPlayer1;
    public UnityEngine.GUITexture _imgPlayer2;
    public UnityEngine.Texture2D imgPlayerOn;
    public UnityEngine.Texture2D imgPlayerOff;
    public UnityEngine.GUITexture _imgPlayerController1;
    public UnityEngine.GUITexture _imgPlayerController2;
    public UnityEngine.Texture2D imgGamepad;
    public UnityEngine.Texture2D imgKeyboard;
    public UnityEngine.Texture2D imgNexusRemote;
    public UnityEngine.GUIText _txtPlayer1ControllerDesc;
    public UnityEngine.GUIText _txtPlayer2ControllerDesc;
    public UnityEngine.GUITexture _imgPlayButton;
    public DoActionClickPlayDesk _imgPlayButtonScript;
    public UnityEngine.GUIText _txtPress1;
    public UnityEngine.GUIText _txtPress2;
    public UnityEngine.GUITexture _imgPress1;
    public UnityEngine.GUITexture _imgPress2;
    public InputManagerCustom inputManagerCustom;
    public UnityEngine.GUITexture guiLoadingText;
    public UnityEngine.GUITexture guiLoadingBg;
    public System.Boolean isLoading;
    /// <summary>
    /// Local working copy; it is copied into the InputManagerCustom singleton only when play
    /// starts.
    /// </summary>
    private UnityScript.Lang.Array playerControllers;

    public InputSelection()
    {
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
        return;
    }

    public new virtual void Start()
    {
        UpdateGUI();
        // Clears controller choices left over from an earlier session.
        InputManagerCustom.GetInstance().ResetControllerSets();
        var color1 = guiLoadingText.color;
        color1.a = 0f;
        guiLoadingText.color = color1;
        var color2 = guiLoadingBg.color;
        color2.a = 0f;
        guiLoadingBg.color = color2;
    }

    public new virtual void Update()
    {
        // -1 means no device pressed this frame. Only the first matching device is handled per
        // frame.
        var num = -1;
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space))
            num = InputManagerCustom.KEYBOARD;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0))
            num = InputManagerCustom.JOY1;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0))
            num = InputManagerCustom.JOY2;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0))
            num = InputManagerCustom.JOY3;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0))
            num = InputManagerCustom.JOY4;
        if (!(num == -1))
        {
            // Returns the 1-based player that already owns this device, or -1.
            var assignedPlayer = IsControllerAssigned(num);
            if (assignedPlayer == -1)
            {
                var player = GetFirstUnassignedPlayer();
                // Presses after both slots are taken are ignored.
                if (!(player == -1))
                {
                    AssignControllerToPlayer(player, num);
                    UpdateGUI();
                    UnityEngine.Debug.Log(playerControllers);
                }
            }
            else
            {
                // Pressing again with an assigned device releases it.
                AssignControllerToPlayer(assignedPlayer, -1);
                UpdateGUI();
                UnityEngine.Debug.Log(playerControllers);
            }
        }
        if (UnityEngine.Input.GetButtonDown("Fire2") || UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
            UnityEngine.Application.LoadLevel("main_menu_desk");
        else if ((UnityEngine.Input.GetButtonDown("Fire3") || UnityEngine.Input.GetButtonDown("Jump")) && GetFirstUnassignedPlayer() == -1)
        {
            isLoading = true;
            var color = guiLoadingText.color;
            color.a = 1f;
            guiLoadingText.color = color;
            color = guiLoadingBg.color;
            color.a = 0.3f;
            guiLoadingBg.color = color;
            // Must run before LoadLevel so the gameplay scene reads the chosen controllers.
            SubmitChangesToManager();
            UnityEngine.Application.LoadLevel("main_gameplay_desk");
        }
        // Fades the loading background up toward 0.7 alpha at 0.8 per second while the load is
        // pending.
        if (isLoading && !(guiLoadingBg.color.a >= 0.7f))
        {
            var num7 = guiLoadingBg.color.a + UnityEngine.Time.deltaTime * 0.8f;
            var color = guiLoadingBg.color;
            color.a = num7;
            guiLoadingBg.color = color;
        }
        return;
    }

    /// <summary>
    /// Returns the 1-based player holding the controller, or -1 if none does.
    /// </summary>
    public virtual System.Int32 IsControllerAssigned(System.Int32 controllerToTest)
    {
        var num = 1;
        var obj = playerControllers as System.Collections.IEnumerable;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
            return -1;
        var enumerator = obj.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current) == controllerToTest)
                return num;
            num++;
        }
        return -1;
    }

    /// <summary>
    /// Returns the 1-based first player with no controller, or -1 when all are assigned.
    /// </summary>
    public virtual System.Int32 GetFirstUnassignedPlayer()
    {
        var num = 1;
        var obj = playerControllers as System.Collections.IEnumerable;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
            return -1;
        var enumerator = obj.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current) == -1)
                return num;
            num++;
        }
        return -1;
    }

    public virtual System.Int32 GetPlayerController(System.Int32 player)
    {
        return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(playerControllers[player - 1]);
    }

    public virtual void AssignControllerToPlayer(System.Int32 player, System.Int32 controller)
    {
        playerControllers[player - 1] = controller;
        return;
    }

    public virtual void UpdateGUI()
    {
        for (var num = 0; num < UnityEngine.Input.GetJoystickNames().Length; num++)
            UnityEngine.Debug.Log("ASD" + num + UnityEngine.Input.GetJoystickNames()[num]);
        var num1 = 1;
        var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(playerControllers);
        while (enumerator.MoveNext())
        {
            int num2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current);
            UnityEngine.GUITexture guiTexture1 = null;
            UnityEngine.GUITexture guiTexture2 = null;
            UnityEngine.GUIText guiText1 = null;
            UnityEngine.GUIText guiText2 = null;
            UnityEngine.GUITexture guiTexture3 = null;
            // Only two players have widgets; a third slot would leave these null.
            if (num1 == 1)
            {
                guiTexture1 = _imgPlayer1;
                guiTexture2 = _imgPlayerController1;
                guiText1 = _txtPlayer1ControllerDesc;
                guiText2 = _txtPress1;
                guiTexture3 = _imgPress1;
            }
            else if (num1 == 2)
            {
                guiTexture1 = _imgPlayer2;
                guiTexture2 = _imgPlayerController2;
                guiText1 = _txtPlayer2ControllerDesc;
                guiText2 = _txtPress2;
                guiTexture3 = _imgPress2;
            }
            if (num2 != -1)
            {
                guiTexture1.texture = imgPlayerOn;
                if (num2 == InputManagerCustom.KEYBOARD)
                {
                    guiTexture2.texture = imgKeyboard;
                    guiText1.text = "Keyboard";
                }
                else if (num2 <= UnityEngine.Input.GetJoystickNames().Length && (UnityEngine.Input.GetJoystickNames()[num2 - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[num2 - 1] == System.String.Empty))
                {
                    guiTexture2.texture = imgNexusRemote;
                    guiText1.text = "Nexus Remote";
                }
                else
                {
                    guiTexture2.texture = imgGamepad;
                    guiText1.text = num2 <= UnityEngine.Input.GetJoystickNames().Length ? UnityEngine.Input.GetJoystickNames()[num2 - 1] : System.String.Empty;
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, num2);
                }
                guiText2.text = System.String.Empty;
                var color = guiTexture3.guiTexture.color;
                color.a = 0f;
                guiTexture3.guiTexture.color = color;
            }
            else
            {
                guiTexture1.texture = imgPlayerOff;
                guiTexture2.texture = null;
                guiText1.text = System.String.Empty;
                guiText2.text = "Press";
                var color1 = guiTexture3.guiTexture.color;
                color1.a = 1f;
                guiTexture3.guiTexture.color = color1;
            }
            num1++;
        }
        // Brightens and enables the play button only when both players have controllers; otherwise
        // it is dimmed and disabled.
        if (GetFirstUnassignedPlayer() == -1)
        {
            var color2 = _imgPlayButton.guiTexture.color;
            color2.r = 0.5f;
            _imgPlayButton.guiTexture.color = color2;
            color2 = _imgPlayButton.guiTexture.color;
            color2.g = 0.5f;
            _imgPlayButton.guiTexture.color = color2;
            color2 = _imgPlayButton.guiTexture.color;
            color2.b = 0.5f;
            _imgPlayButton.guiTexture.color = color2;
            _imgPlayButtonScript.enabled = true;
        }
        else
        {
            var color2 = _imgPlayButton.guiTexture.color;
            color2.r = 0.15f;
            _imgPlayButton.guiTexture.color = color2;
            color2 = _imgPlayButton.guiTexture.color;
            color2.g = 0.15f;
            _imgPlayButton.guiTexture.color = color2;
            color2 = _imgPlayButton.guiTexture.color;
            color2.b = 0.15f;
            _imgPlayButton.guiTexture.color = color2;
            _imgPlayButtonScript.enabled = false;
        }
        return;
    }

    public virtual void SubmitChangesToManager()
    {
        InputManagerCustom.GetInstance().AssignControllerToPlayer(1, GetPlayerController(1));
        InputManagerCustom.GetInstance().AssignControllerToPlayer(2, GetPlayerController(2));
        return;
    }

    public new virtual void Main()
    {
        return;
    }
}
