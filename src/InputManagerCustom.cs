/// <summary>
/// Keeps one shared record of which input device each of the two players uses and turns per-player
/// jump and axis queries into reads of the matching key, joystick button or named axis. Device ids
/// are 0 for the keyboard and 1 to 4 for joysticks, with -1 meaning unassigned. A player number of
/// -1 skips the record and reads the default Fire1, Horizontal and Vertical inputs.
/// </summary>
[System.Serializable]
public class InputManagerCustom
{
    public static System.Int32 KEYBOARD;
    public static System.Int32 JOY1;
    public static System.Int32 JOY2;
    public static System.Int32 JOY3;
    public static System.Int32 JOY4;
    /// <summary>
    /// Created on the first GetInstance call and shared by every caller after that.
    /// </summary>
    private static InputManagerCustom Instance;
    /// <summary>
    /// Holds two slots, for players 1 and 2 in that order, and both start unassigned (-1).
    /// </summary>
    private UnityScript.Lang.Array playerControllers;

    private InputManagerCustom()
    {
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
    }

    public static InputManagerCustom GetInstance()
    {
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Instance, null))
            Instance = new InputManagerCustom();
        return Instance;
    }

    public virtual System.Int32 GetPlayerController(System.Int32 player)
    {
        // Players are numbered from 1, so player 1 reads slot 0. Only 1 and 2 map to existing
        // slots.
        return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(playerControllers[player - 1]);
    }

    public virtual void AssignControllerToPlayer(System.Int32 player, System.Int32 controller)
    {
        playerControllers[player - 1] = controller;
    }

    public virtual void ResetControllerSets()
    {
        // Replaces both slots with -1, which clears any earlier assignment.
        playerControllers = new UnityScript.Lang.Array(new System.Object[]{-1, -1});
    }

    public virtual System.Boolean GetKeyJump(System.Int32 player)
    {
        System.Boolean jump;
        if (player == -1)
            jump = UnityEngine.Input.GetButtonDown("Fire1");
        else
        {
            int controller = GetPlayerController(player);
            // Id 0 reads Space and ids 1 to 4 read button 0 of the joystick with that number. Any
            // other id, including -1, gives false.
            jump = (controller == KEYBOARD ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Space) : controller == JOY1 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick1Button0) : controller == JOY2 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick2Button0) : controller == JOY3 ? UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick3Button0) : controller == JOY4 && UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Joystick4Button0));
        }
        return jump;
    }

    public virtual System.Single GetAxisHorizontal(System.Int32 player)
    {
        System.Single axis;
        if (player == -1)
            axis = UnityEngine.Input.GetAxis("Horizontal");
        else
        {
            int controller = GetPlayerController(player);
            // When the joystick name at index controller-1 equals the listed name or is empty, the
            // keyboard axis is read instead. The checks that controller is at least 1 and no
            // larger than the name count keep that index inside the array.
            if (controller <= UnityEngine.Input.GetJoystickNames().Length && controller > 0 && (UnityEngine.Input.GetJoystickNames()[controller - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[controller - 1] == System.String.Empty))
                return UnityEngine.Input.GetAxis("HorizontalKeyboard");
            // An id outside 0 to 4 returns 0, so an unassigned player does not move.
            axis = controller == KEYBOARD ? UnityEngine.Input.GetAxis("HorizontalKeyboard") : controller == JOY1 ? UnityEngine.Input.GetAxis("HorizontalJoy1") : controller == JOY2 ? UnityEngine.Input.GetAxis("HorizontalJoy2") : controller == JOY3 ? UnityEngine.Input.GetAxis("HorizontalJoy3") : controller == JOY4 ? UnityEngine.Input.GetAxis("HorizontalJoy4") : 0f;
        }
        return axis;
    }

    public virtual System.Single GetAxisVertical(System.Int32 player)
    {
        System.Single axis;
        if (player == -1)
            axis = UnityEngine.Input.GetAxis("Vertical");
        else
        {
            int controller = GetPlayerController(player);
            // Applies the same joystick-name fallback as the horizontal axis, here for the
            // vertical keyboard axis.
            if (controller <= UnityEngine.Input.GetJoystickNames().Length && controller > 0 && (UnityEngine.Input.GetJoystickNames()[controller - 1] == "Nexus Remote" || UnityEngine.Input.GetJoystickNames()[controller - 1] == System.String.Empty))
                return UnityEngine.Input.GetAxis("VerticalKeyboard");
            axis = controller == KEYBOARD ? UnityEngine.Input.GetAxis("VerticalKeyboard") : controller == JOY1 ? UnityEngine.Input.GetAxis("VerticalJoy1") : controller == JOY2 ? UnityEngine.Input.GetAxis("VerticalJoy2") : controller == JOY3 ? UnityEngine.Input.GetAxis("VerticalJoy3") : controller == JOY4 ? UnityEngine.Input.GetAxis("VerticalJoy4") : 0f;
        }
        return axis;
    }

    static InputManagerCustom()
    {
        KEYBOARD = 0;
        JOY1 = 1;
        JOY2 = 2;
        JOY3 = 3;
        JOY4 = 4;
    }
}
