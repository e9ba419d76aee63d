/// <summary>
/// Process-wide singleton holding which controller each of the two players uses; it outlives scene
/// loads, so the setup screen's choices reach gameplay.
/// </summary>
[System.Serializable]
public class InputManagerCustom
{
    /// <summary>
    /// Controller ids: 0 is the keyboard and 1 to 4 are joystick numbers, which also serve as
    /// 1-based indexes into the joystick name list.
    /// </summary>
    public static System.Int32 KEYBOARD;
    public static System.Int32 JOY1;
    public static System.Int32 JOY2;
    public static System.Int32 JOY3;
    public static System.Int32 JOY4;
    private static InputManagerCustom Instance;
    private UnityScript.Lang.Array playerControllers;

    private InputManagerCustom()
    {
        // Slot i holds player i+1's controller; -1 means unassigned.
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
        return;
    }

    public static InputManagerCustom GetInstance()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((System.Object) Instance, null))
            Instance = new InputManagerCustom();
        return Instance;
    }

    /// <summary>
    /// Player is 1-based; values outside 1 and 2 go out of range.
    /// </summary>
    public virtual System.Int32 GetPlayerController(System.Int32 player)
    {
        return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(playerControllers[player - 1]);
    }

    public virtual void AssignControllerToPlayer(System.Int32 player, System.Int32 controller)
    {
        playerControllers[player - 1] = controller;
        return;
    }

    public virtual void ResetControllerSets()
    {
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
        return;
    }

    public virtual System.Boolean GetKeyJump(System.Int32 player)
    {
        System.Boolean flag;
        // Player -1 reads the default Unity input instead of a player's assigned controller.
        if (player == -1)
            flag = UnityEngine.Input.GetButtonDown("Fire1");
        else
        {
            int num = GetPlayerController(player);
            int num2 = num;
            // Any unrecognized id, including -1, yields false.
            flag = (num2 == KEYBOARD ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) : num2 == JOY1 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0) : num2 == JOY2 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0) : num2 == JOY3 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0) : num2 == JOY4 && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0));
        }
        return flag;
    }

    public virtual System.Single GetAxisHorizontal(System.Int32 player)
    {
        System.Single num;
        if (player == -1)
            num = UnityEngine.Input.GetAxis("Horizontal");
        else
        {
            int num2 = GetPlayerController(player);
            // A joystick reported as "Nexus Remote" or with an empty name reads from the keyboard
            // axis instead. The bounds check keeps the name lookup inside the list.
            if (num2 <= UnityEngine.Input.GetJoystickNames().Length && num2 > 0 && (UnityEngine.Input.GetJoystickNames()[num2 - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[num2 - 1] == System.String.Empty))
                return UnityEngine.Input.GetAxis("HorizontalKeyboard");
            int num3 = num2;
            // Unknown ids return 0, meaning no movement.
            num = num3 == KEYBOARD ? UnityEngine.Input.GetAxis("HorizontalKeyboard") : num3 == JOY1 ? UnityEngine.Input.GetAxis("HorizontalJoy1") : num3 == JOY2 ? UnityEngine.Input.GetAxis("HorizontalJoy2") : num3 == JOY3 ? UnityEngine.Input.GetAxis("HorizontalJoy3") : num3 == JOY4 ? UnityEngine.Input.GetAxis("HorizontalJoy4") : 0f;
        }
        return num;
    }

    public virtual System.Single GetAxisVertical(System.Int32 player)
    {
        System.Single num;
        if (player == -1)
            num = UnityEngine.Input.GetAxis("Vertical");
        else
        {
            int num2 = GetPlayerController(player);
            if (num2 <= UnityEngine.Input.GetJoystickNames().Length && num2 > 0 && (UnityEngine.Input.GetJoystickNames()[num2 - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[num2 - 1] == System.String.Empty))
                return UnityEngine.Input.GetAxis("VerticalKeyboard");
            int num3 = num2;
            num = num3 == KEYBOARD ? UnityEngine.Input.GetAxis("VerticalKeyboard") : num3 == JOY1 ? UnityEngine.Input.GetAxis("VerticalJoy1") : num3 == JOY2 ? UnityEngine.Input.GetAxis("VerticalJoy2") : num3 == JOY3 ? UnityEngine.Input.GetAxis("VerticalJoy3") : num3 == JOY4 ? UnityEngine.Input.GetAxis("VerticalJoy4") : 0f;
        }
        return num;
    }

    static InputManagerCustom()
    {
        KEYBOARD = 0;
        JOY1 = 1;
        JOY2 = 2;
        JOY3 = 3;
        JOY4 = 4;
        return;
    }
}
