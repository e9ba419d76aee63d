/// <summary>
/// Drives the player-join screen. Pressing Space or button 0 on joystick 1 to 4 claims the first
/// free player slot for that device, or frees the slot if that device already holds one. UpdateGUI
/// redraws both player panels and enables the play button only when both slots are filled. Fire3 or
/// Jump then copies the slots into the shared InputManagerCustom record, shows a loading overlay
/// and loads the gameplay scene. Fire2 or Escape loads the main menu.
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
    /// A local copy of the two player slots, using the same device ids and -1 marker as
    /// InputManagerCustom. It is copied into that record only when play starts.
    /// </summary>
    private UnityScript.Lang.Array playerControllers;

    public InputSelection()
    {
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
    }

    public virtual void Start()
    {
        UpdateGUI();
        // Clears any assignment left in the shared record, so only choices made on this screen are
        // later submitted.
        InputManagerCustom.GetInstance().ResetControllerSets();
        // The loading text and background start fully transparent and are shown only when play
        // starts.
        var color1 = guiLoadingText.color;
        color1.a = 0f;
        guiLoadingText.color = color1;
        var color2 = guiLoadingBg.color;
        color2.a = 0f;
        guiLoadingBg.color = color2;
    }

    public virtual void Update()
    {
        var controller = -1;
        // When several devices are pressed on the same frame, the first match in this order wins:
        // keyboard, then joysticks 1 to 4.
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space))
            controller = InputManagerCustom.KEYBOARD;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0))
            controller = InputManagerCustom.JOY1;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0))
            controller = InputManagerCustom.JOY2;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0))
            controller = InputManagerCustom.JOY3;
        else if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0))
            controller = InputManagerCustom.JOY4;
        if (!(controller == -1))
        {
            // Pressing the same device again removes it from its player, so each device toggles
            // between assigned and free.
            var assignedPlayer = IsControllerAssigned(controller);
            if (assignedPlayer == -1)
            {
                var player = GetFirstUnassignedPlayer();
                // With both slots taken, a new device is ignored.
                if (!(player == -1))
                {
                    AssignControllerToPlayer(player, controller);
                    UpdateGUI();
                    UnityEngine.Debug.Log(playerControllers);
                }
            }
            else
            {
                AssignControllerToPlayer(assignedPlayer, -1);
                UpdateGUI();
                UnityEngine.Debug.Log(playerControllers);
            }
        }
        // Escape is read with GetKey, so holding it also counts. Start needs every slot filled
        // (GetFirstUnassignedPlayer returns -1).
        if (UnityEngine.Input.GetButtonDown("Fire2") || UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape))
            UnityEngine.Application.LoadLevel("main_menu_desk");
        else if ((UnityEngine.Input.GetButtonDown("Fire3") || UnityEngine.Input.GetButtonDown("Jump")) && GetFirstUnassignedPlayer() == -1)
        {
            // Sets the flag that starts the background fade below.
            isLoading = true;
            var color = guiLoadingText.color;
            color.a = 1f;
            guiLoadingText.color = color;
            color = guiLoadingBg.color;
            // The background appears at alpha 0.3 and then rises toward 0.7.
            color.a = 0.3f;
            guiLoadingBg.color = color;
            SubmitChangesToManager();
            UnityEngine.Application.LoadLevel("main_gameplay_desk");
        }
        // Alpha grows by 0.8 per second and stops once it reaches 0.7. From 0.3 this takes about
        // half a second.
        if (isLoading && !(guiLoadingBg.color.a >= 0.7f))
        {
            var alpha = guiLoadingBg.color.a + UnityEngine.Time.deltaTime * 0.8f;
            var color = guiLoadingBg.color;
            color.a = alpha;
            guiLoadingBg.color = color;
        }
    }

    /// <summary>
    /// Returns the 1-based player whose slot holds the given id, or -1 when no slot does.
    /// </summary>
    public virtual System.Int32 IsControllerAssigned(System.Int32 controllerToTest)
    {
        var player = 1;
        var obj = playerControllers as System.Collections.IEnumerable;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
            return -1;
        var enumerator = obj.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current) == controllerToTest)
                return player;
            player++;
        }
        return -1;
    }

    /// <summary>
    /// Returns the lowest 1-based player whose slot is -1, or -1 when every slot is taken.
    /// </summary>
    public virtual System.Int32 GetFirstUnassignedPlayer()
    {
        var player = 1;
        var obj = playerControllers as System.Collections.IEnumerable;
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(obj, null))
            return -1;
        var enumerator = obj.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current) == -1)
                return player;
            player++;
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
    }

    public virtual void UpdateGUI()
    {
        for (var i = 0; i < UnityEngine.Input.GetJoystickNames().Length; i++)
            UnityEngine.Debug.Log("ASD" + i + UnityEngine.Input.GetJoystickNames()[i]);
        var player = 1;
        var enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(playerControllers);
        while (enumerator.MoveNext())
        {
            int controller = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current);
            UnityEngine.GUITexture imgPlayer = null;
            UnityEngine.GUITexture imgPlayerController = null;
            UnityEngine.GUIText txtControllerDesc = null;
            UnityEngine.GUIText txtPress = null;
            UnityEngine.GUITexture imgPress = null;
            // Picks the widgets for this slot. Only player numbers 1 and 2 have widgets.
            if (player == 1)
            {
                imgPlayer = _imgPlayer1;
                imgPlayerController = _imgPlayerController1;
                txtControllerDesc = _txtPlayer1ControllerDesc;
                txtPress = _txtPress1;
                imgPress = _imgPress1;
            }
            else if (player == 2)
            {
                imgPlayer = _imgPlayer2;
                imgPlayerController = _imgPlayerController2;
                txtControllerDesc = _txtPlayer2ControllerDesc;
                txtPress = _txtPress2;
                imgPress = _imgPress2;
            }
            if (controller != -1)
            {
                imgPlayer.texture = imgPlayerOn;
                // The keyboard is tested first because id 0 would index position -1 in the
                // joystick name list.
                if (controller == InputManagerCustom.KEYBOARD)
                {
                    imgPlayerController.texture = imgKeyboard;
                    txtControllerDesc.text = "Keyboard";
                }
                else if (controller <= UnityEngine.Input.GetJoystickNames().Length && (UnityEngine.Input.GetJoystickNames()[controller - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[controller - 1] == System.String.Empty))
                {
                    imgPlayerController.texture = imgNexusRemote;
                    txtControllerDesc.text = "Nexus Remote";
                }
                else
                {
                    imgPlayerController.texture = imgGamepad;
                    // The label shows the joystick's reported name, or stays empty when the id is
                    // past the end of the name list.
                    txtControllerDesc.text = controller <= UnityEngine.Input.GetJoystickNames().Length ? UnityEngine.Input.GetJoystickNames()[controller - 1] : System.String.Empty;
                    UnityScript.Lang.UnityRuntimeServices.Update(enumerator, controller);
                }
                txtPress.text = System.String.Empty;
                // Hides the press prompt image once the slot has a device.
                var color = imgPress.guiTexture.color;
                color.a = 0f;
                imgPress.guiTexture.color = color;
            }
            else
            {
                imgPlayer.texture = imgPlayerOff;
                imgPlayerController.texture = null;
                txtControllerDesc.text = System.String.Empty;
                // Shows the press prompt and makes its image fully opaque.
                txtPress.text = "Press";
                var color1 = imgPress.guiTexture.color;
                color1.a = 1f;
                imgPress.guiTexture.color = color1;
            }
            player++;
        }
        // With both slots filled, the play button is tinted to mid-grey 0.5 and its click script
        // is turned on. Otherwise it is dimmed to 0.15 and the script is turned off.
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
    }

    public virtual void SubmitChangesToManager()
    {
        // Copies both local slots into the shared record, which the gameplay scene's input queries
        // then read.
        InputManagerCustom.GetInstance().AssignControllerToPlayer(1, GetPlayerController(1));
        InputManagerCustom.GetInstance().AssignControllerToPlayer(2, GetPlayerController(2));
    }

    public virtual void Main()
    {
    }
}
