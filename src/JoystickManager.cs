/// <summary>
/// Turns screen touches into a virtual joystick and a jump button for a player ball. FixedUpdate
/// handles touches in the lower-left half: it anchors a centre ring, moves a finger marker to the
/// touch and sends the player a direction scaled from 0 to 1 through "AddTorqueToBall". Update
/// handles touches in the lower-right half: it lights the jump button and sends "JumpBall" when a
/// touch begins. A small top-right corner asks the menu manager to show the pause menu.
/// ResizeJoystickAndJumpButton caches the screen sizes and radii both loops read, and
/// IsTouchPossible keeps a one-second warm-up that FixedUpdate also waits on.
/// </summary>
[System.Serializable]
public class JoystickManager : UnityEngine.MonoBehaviour {
    public GameManagement gameManagementInst;
    public InGameMenuManager inGameMenuManager;
    public UnityEngine.GUITexture joystickFinger;
    public UnityEngine.GUITexture joystickCenter;
    public UnityEngine.GUITexture jumpButton;
    public UnityEngine.GameObject playerGameObject;
    /// <summary>
    /// Pixel radii set by ResizeJoystickAndJumpButton: the finger radius is 0.15 times the screen
    /// height over 2, and the centre radius is 0.3 times it over 2, so an 800 px high screen gives
    /// 60 and 120.
    /// </summary>
    public float joystickFingerRadiusPixels;
    public float joystickCenterRadiusPixels;
    /// <summary>
    /// Last joystick anchor in screen pixels, kept between steps; every steering vector is measured
    /// from it.
    /// </summary>
    public UnityEngine.Vector2 centerCoordiantes;
    /// <summary>
    /// These four are cached only when ResizeJoystickAndJumpButton runs; the touch bands use them,
    /// and touches above screenHeight minus screenHeightForth fall in the top band.
    /// </summary>
    public float screenWidth;
    public float screenHeight;
    public float screenWidthHalf;
    public float screenHeightForth;
    /// <summary>
    /// Seconds left before touches act; Start and a stopped game reset it to 1, and IsTouchPossible
    /// counts it down.
    /// </summary>
    public float initWarmup;
    public void Start() {
        // The transforms go to the origin so that pixelInset alone places each texture, in pixels
        // from the bottom-left corner; the finger and centre start hidden while the jump button
        // shows faintly.
        UnityEngine.Vector3 fingerPosition = joystickFinger.transform.position;
        fingerPosition.x = 0;
        fingerPosition.y = 0;
        joystickFinger.transform.position = fingerPosition;
        UnityEngine.Color fingerColor = joystickFinger.color;
        fingerColor.a = 0;
        joystickFinger.color = fingerColor;

        UnityEngine.Vector3 centerPosition = joystickCenter.transform.position;
        centerPosition.x = 0;
        centerPosition.y = 0;
        joystickCenter.transform.position = centerPosition;
        UnityEngine.Color centerColor = joystickCenter.color;
        centerColor.a = 0;
        joystickCenter.color = centerColor;

        UnityEngine.Vector3 jumpPosition = jumpButton.transform.position;
        jumpPosition.x = 0;
        jumpPosition.y = 0;
        jumpButton.transform.position = jumpPosition;
        UnityEngine.Color jumpColor = jumpButton.color;
        jumpColor.a = 0.15f;
        jumpButton.color = jumpColor;

        initWarmup = 1f;
        ResizeJoystickAndJumpButton();
    }
    public void FixedUpdate() {
        // Only Update counts the warm-up down, so it lasts its full second.
        if (!gameManagementInst.isGameRunning || initWarmup > 0) return;
        // Each qualifying touch sends its own torque, so two fingers on the left half both steer
        // in the same step.
        int touchCount = UnityEngine.Input.touchCount;
        for (int i = 0; i < touchCount; i++) {
            UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
            UnityEngine.Vector2 touchPosition = touch.position;
            // The top band and the right half belong to the pause and jump handling in Update.
            if (touchPosition.y > screenHeight - screenHeightForth) {
                continue;
            }
            if (touchPosition.x >= screenWidthHalf) {
                continue;
            }
            UnityEngine.Color centerColor = joystickCenter.color;
            UnityEngine.Color fingerColor = joystickFinger.color;
            // A new touch re-anchors the joystick centre. It is clamped so the centre ring plus
            // half the finger stays on screen. For example, with a 100 px centre radius and a 50
            // px finger radius the margin is 125, so a touch at x=40 puts the centre at x=125.
            // A frame may pass with no physics step, so a touch also re-anchors while the joystick
            // is hidden, in case its Began was not seen here.
            if (touch.phase == UnityEngine.TouchPhase.Began || centerColor.a == 0) {
                float marginX = joystickCenterRadiusPixels + joystickFingerRadiusPixels / 2;
                float marginY = joystickCenterRadiusPixels + joystickFingerRadiusPixels / 2;
                // The clamp is the same on the far edge: with a 125 px margin on a 1200 px wide
                // screen, a touch at x=1180 puts the centre at x=1075.
                if (touchPosition.x - marginX < 0) centerCoordiantes.x = 0 + marginX; else if (touchPosition.x + marginX > UnityEngine.Screen.width) centerCoordiantes.x = UnityEngine.Screen.width - marginX; else centerCoordiantes.x = touchPosition.x;
                if (touchPosition.y - marginY < 0) centerCoordiantes.y = 0 + marginY; else if (touchPosition.y + marginY > UnityEngine.Screen.height) centerCoordiantes.y = UnityEngine.Screen.height - marginY; else centerCoordiantes.y = touchPosition.y;
                UnityEngine.Rect centerInset = joystickCenter.pixelInset;
                centerInset.x = centerCoordiantes.x;
                centerInset.y = centerCoordiantes.y;
                joystickCenter.pixelInset = centerInset;
                centerColor.a = 0.25f;
                fingerColor.a = 0.2f;
            } else if (touch.phase == UnityEngine.TouchPhase.Moved || touch.phase == UnityEngine.TouchPhase.Stationary) {
                centerColor.a = 0.25f;
                fingerColor.a = 0.2f;
            } else if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled) {
                centerColor.a = 0;
                fingerColor.a = 0;
            } else {
                centerColor.a = 0;
                fingerColor.a = 0;
            }
            joystickCenter.color = centerColor;
            joystickFinger.color = fingerColor;

            // The finger marker follows the raw touch, even outside the centre ring.
            UnityEngine.Rect fingerInset = joystickFinger.pixelInset;
            fingerInset.x = touchPosition.x;
            fingerInset.y = touchPosition.y;
            joystickFinger.pixelInset = fingerInset;

            // Strength is the distance capped at the centre radius and divided by it, so it stays
            // between 0 and 1: with a 120 px radius, 60 px gives 0.5 and 300 px gives 1.
            float distance = UnityEngine.Vector2.Distance(touchPosition, centerCoordiantes);
            float strength;
            if (distance > joystickCenterRadiusPixels) strength = joystickCenterRadiusPixels; else strength = distance;
            strength /= joystickCenterRadiusPixels;
            UnityEngine.Vector2 offset = new UnityEngine.Vector2(touchPosition.x - centerCoordiantes.x, touchPosition.y - centerCoordiantes.y);
            // The cosine and sine of the offset angle give a unit direction, which is then scaled
            // by strength. An offset of (60, 0) with a 120 px radius sends (0.5, 0), and a touch
            // exactly on the centre sends a zero vector.
            float angle = UnityEngine.Mathf.Atan2(offset.y, offset.x);
            float cosine = UnityEngine.Mathf.Cos(angle);
            float sine = UnityEngine.Mathf.Sin(angle);
            playerGameObject.SendMessage("AddTorqueToBall", new UnityEngine.Vector2(cosine * strength * 1f, sine * strength * 1f));
        }
    }
    public void Update() {
        // IsTouchPossible also counts the warm-up down, so the pause corner and the jump button do
        // nothing until it ends.
        if (!IsTouchPossible()) return;
        int touchCount = UnityEngine.Input.touchCount;
        for (int i = 0; i < touchCount; i++) {
            UnityEngine.Touch touch = UnityEngine.Input.GetTouch(i);
            UnityEngine.Vector2 touchPosition = touch.position;
            if (touchPosition.y > screenHeight - screenHeightForth) {
                // The pause corner is the top ninth of the height within the rightmost twelfth of
                // the width; on a 1200x800 screen that is y above about 711 and x above 1100. The
                // message is sent on every frame the corner is touched, in any phase.
                if (touchPosition.y > screenHeight - screenHeight / 9f && touchPosition.x > screenWidth - screenWidth / 12f) inGameMenuManager.SendMessage("ShowPause");
            } else {
                if (touchPosition.x < screenWidthHalf) {
                    continue;
                }
                UnityEngine.Color jumpColor = jumpButton.color;
                // A jump is sent only when a touch begins, so holding the button does not repeat
                // it; the button stays at 0.3 alpha while held and returns to 0.15 on release.
                if (touch.phase == UnityEngine.TouchPhase.Began) {
                    jumpColor.a = 0.3f;
                    jumpButton.color = jumpColor;
                    if (initWarmup <= 0) playerGameObject.SendMessage("JumpBall");
                } else if (touch.phase == UnityEngine.TouchPhase.Moved || touch.phase == UnityEngine.TouchPhase.Stationary) {
                    jumpColor.a = 0.3f;
                    jumpButton.color = jumpColor;
                } else if (touch.phase == UnityEngine.TouchPhase.Ended || touch.phase == UnityEngine.TouchPhase.Canceled) {
                    jumpColor.a = 0.15f;
                    jumpButton.color = jumpColor;
                } else {
                    jumpColor.a = 0.15f;
                    jumpButton.color = jumpColor;
                }
            }
        }
    }
    public void ResizeJoystickAndJumpButton() {
        screenWidth = UnityEngine.Screen.width;
        screenWidthHalf = screenWidth / 2f;
        screenHeight = UnityEngine.Screen.height;
        screenHeightForth = screenHeight / 4f;
        // The x scale is divided by the aspect ratio so each texture is as wide as it is tall in
        // pixels: on a 1200x800 screen the finger's x scale is 0.1 of the width, or 120 px,
        // matching 0.15 of the height.
        float aspectRatio = screenWidth / screenHeight;
        float fingerScale = 0.15f;
        float centerScale = 0.3f;

        UnityEngine.Vector3 fingerLocalScale = joystickFinger.transform.localScale;
        fingerLocalScale.x = fingerScale / aspectRatio;
        fingerLocalScale.y = fingerScale;
        joystickFinger.transform.localScale = fingerLocalScale;

        UnityEngine.Vector3 centerLocalScale = joystickCenter.transform.localScale;
        centerLocalScale.x = centerScale / aspectRatio;
        centerLocalScale.y = centerScale;
        joystickCenter.transform.localScale = centerLocalScale;

        // Half the on-screen diameter, so 0.15 of 800 px over 2 gives a 60 px finger radius.
        joystickFingerRadiusPixels = fingerScale * screenHeight / 2f;
        joystickCenterRadiusPixels = centerScale * screenHeight / 2f;

        float jumpScale = 0.3f;
        float jumpRadiusPixels = jumpScale * screenHeight / 2f;
        UnityEngine.Vector3 jumpLocalScale = jumpButton.transform.localScale;
        jumpLocalScale.x = jumpScale / aspectRatio;
        jumpLocalScale.y = jumpScale;
        jumpButton.transform.localScale = jumpLocalScale;

        UnityEngine.Rect jumpInset = jumpButton.pixelInset;
        // The jump button is inset from the right and bottom edges by its radius plus half the
        // finger radius: on a 1200x800 screen that puts it at x=1050, y=150.
        jumpInset.x = UnityEngine.Screen.width - jumpRadiusPixels - joystickFingerRadiusPixels / 2;
        jumpInset.y = 0 + jumpRadiusPixels + joystickFingerRadiusPixels / 2;
        jumpButton.pixelInset = jumpInset;
    }
    /// <summary>
    /// Only Update calls this, once per frame, so the warm-up counts down in real time; while the
    /// game is stopped it resets the warm-up, so each new run waits another second.
    /// </summary>
    public bool IsTouchPossible() {
        if (!gameManagementInst.isGameRunning) {
            initWarmup = 1f;
            return false;
        }
        if (initWarmup > 0) {
            initWarmup -= UnityEngine.Time.deltaTime;
            return false;
        }
        return true;
    }
}
