/*
 * Turns touches, device tilt and automatic aiming into the throttle, brake, steer, clutch and gear
 * values that the CarController base asks for through GetInput. Steering comes from one of several
 * sources, chosen by isComp, isWheel, ApplicationModel.level and ApplicationModel.steering_mode;
 * when the player is not steering at level 1, the car steers itself back toward the toFollow
 * object, which it places straight ahead. steeringWheelsteerAngle is shared state: the left and
 * right buttons in GetInput write it, SteeringWheelControlling (run from OnGUI) accumulates and
 * re-centres it, and GetInput reads it. Button transparency shows what is pressed. The collision
 * callbacks set ApplicationModel flags for the player's car and tell game_controller about
 * impacts.
 */
using UnityEngine;
using System;

public class MobileCarController : CarController
{
    /// <summary>
    /// A GUITexture with two alpha levels: GetInput sets alphaButtonDown while a finger is on the
    /// button and alphaButtonReleased otherwise.
    /// </summary>
    [Serializable]
    public class TouchButton
    {
        public GUITexture texture;
        public float alphaButtonDown = 0.1f;
        public float alphaButtonReleased = 0.2f;
    }
    public TouchButton throttleButton;
    public TouchButton brakeButton;
    public TouchButton handbrakeButton;
    public TouchButton gearUpButton;
    public TouchButton gearDownButton;
    public TouchButton left;
    public TouchButton right;
    public TouchButton horn;
    /// <summary>
    /// SteeringWheelControlling clamps steeringWheelsteerAngle to plus or minus this many degrees;
    /// at 270, with the divisor of 1000 that steering_mode 1 uses, a fully turned wheel gives a
    /// steer input of only 0.27.
    /// </summary>
    public float steeringWheelMaximumSteerAngle = 270f;
    public Texture2D steeringWheelTexture;
    /// <summary>
    /// In pixels. Awake uses the inspector value, but OnGUI replaces it with scale_widht(320) on
    /// every pass at level 1.
    /// </summary>
    public float steeringWheelGuiScale = 256.0f;
    public Vector2 steeringWheelPivotPos = Vector2.zero;
    /// <summary>
    /// Degrees per second at which the wheel angle returns to zero once no finger holds it.
    /// </summary>
    public float steeringWheelResetPosSpeed = 200.0f;
    public GameObject menu;
    public bool isComp;
    /// <summary>
    /// In degrees. The left button writes positive values and the right button negative ones, and
    /// GetInput negates the angle before dividing it.
    /// </summary>
    public float steeringWheelsteerAngle;
    private bool steeringWheelIsTouching;
    private Rect steeringWheelTextureRect;
    private Vector2 steeringWheelWheelCenter;
    /// <summary>
    /// Angle of the holding finger from screen-up on the previous pass; each pass adds the
    /// difference to the wheel angle.
    /// </summary>
    public float steeringWheelOldAngle;
    /// <summary>
    /// fingerId of the touch that grabbed the wheel; -1 until a touch first lands on it.
    /// </summary>
    private int touchId = -1;
    private Vector2 touchPos;
    public GameObject isMenu;
    public GameObject toFollow;
    public GameObject firtly;
    public Transform target_1;
    public Transform target_2;
    public Transform target_3;
    public Transform target_4;
    public Transform mini;
    public Texture2D myGuiTexture;
    private Rect fullScreen;
    /// <summary>
    /// Heading error to the aim point in degrees, from Atan2 of local x over local z: 0 is dead
    /// ahead and positive is to the car's right.
    /// </summary>
    public float angleBetween1;
    public float angleBetween_mini;
    public GUITexture texture_menu;
    public GUITexture gas2;
    public GUITexture brake2;
    public bool isWheel;
    public float time_to_level;
    /// <summary>
    /// Distance ahead along world z at which toFollow is placed on each level 1 pass.
    /// </summary>
    public float z_collider;
    private bool level_car;
    private float rectX;
    private float rectY;
    public GameObject camera;
    /// <summary>
    /// GetInput resets both flags to true on every call and clears a flag when its button is
    /// touched; OnGUI reads them.
    /// </summary>
    private bool left_released;
    private bool right_released;
    public float x_pos;
    public int number;
    public bool updated_x_pos_of_target;
    public float time_scale;
    public bool is_slow_down;
    protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
    {
        // Refreshed on every call, so any value set in the inspector is replaced by traffic_car's.
        toFollow = traffic_car.toFollow;
        clutchInput = 0f;
        throttleInput = 0f;
        brakeInput = 0f;
        handbrakeInput = 0f;
        startEngineInput = false;
        if (!isComp)
        {
            if (isWheel)
            {
                if (ApplicationModel.level == 0)
                {
                    // Only z follows the car, 50 units ahead along world z; x and y stay fixed, so
                    // the heading error pulls the car back toward a fixed line.
                    Vector3 aim = new Vector3(0.582f, 0.735f, 0f);
                    aim.z = transform.position.z + 50f;
                    Vector3 localAim = transform.InverseTransformPoint(aim);
                    // Dividing by 50 means a 50-degree offset gives full lock and 25 degrees
                    // gives 0.5.
                    angleBetween1 = Mathf.Atan2(localAim.x, localAim.z) * Mathf.Rad2Deg;
                    steerInput = Mathf.Clamp(angleBetween1 / 50f, -1f, 1f);
                }
                else if (ApplicationModel.level == 1)
                {
                    // For example, an angle of 270 degrees gives -0.27.
                    steerInput = Mathf.Clamp(-steeringWheelsteerAngle / 1000.0f, -1.0f, 1.0f);
                }
                else
                {
                    steerInput = 0f;
                }
            }
            else if (ApplicationModel.level == 0)
            {
                Vector3 aim = new Vector3(0.582f, 0.735f, 0f);
                aim.z = transform.position.z + 50f;
                Vector3 localAim = transform.InverseTransformPoint(aim);
                angleBetween1 = Mathf.Atan2(localAim.x, localAim.z) * Mathf.Rad2Deg;
                // A divisor of 60 means a 30 degree error gives a steer input of 0.5.
                steerInput = Mathf.Clamp(angleBetween1 / 60f, -1f, 1f);
            }
            else if (ApplicationModel.level == 1)
            {
                Vector3 position = Vector3.zero;
                if (toFollow)
                {
                    position = toFollow.transform.position;
                }
                // With x equal to the car's x, the target lies straight ahead along world z, so
                // angleBetween1 becomes the negated yaw: a car turned 15 degrees to the right gets
                // -15, which the release branch turns into -0.25. If toFollow is null, this
                // position is never used and the error is 0.
                position.z = gameObject.transform.position.z + z_collider;
                position.x = gameObject.transform.position.x;
                if (toFollow)
                {
                    toFollow.transform.position = position;
                    Vector3 localTarget = transform.InverseTransformPoint(toFollow.transform.position);
                    angleBetween1 = Mathf.Atan2(localTarget.x, localTarget.z) * Mathf.Rad2Deg;
                }
                else
                {
                    angleBetween1 = 0f;
                }
                // In tilt mode, a negated tilt between -0.04 and 0.04 counts as not steering, so
                // the car steers itself; only the size of the value matters for this test.
                if (ApplicationModel.steering_mode == 2)
                {
                    steerInput = Mathf.Clamp(-Input.acceleration.x, -1f, 1f);
                    if (-0.04f < steerInput && 0.04f > steerInput)
                    {
                        steeringWheelIsTouching = false;
                    }
                    else
                    {
                        steeringWheelIsTouching = true;
                    }
                }
                // At level 1 in button mode this value was set by the previous call's touch loop
                // (and by OnGUI), because the steps below clear it and set it again.
                if (steeringWheelIsTouching)
                {
                    // Angular drag is 0 while the player steers and 5 in the self-steering branch.
                    level_car = false;
                    GetComponent<Rigidbody>().angularDrag = 0f;
                    if (ApplicationModel.steering_mode == 0)
                    {
                        // Left button at low speed: an angle of 100 gives -0.333.
                        steerInput = Mathf.Clamp(-steeringWheelsteerAngle / 300.0f, -1.0f, 1.0f);
                    }
                    else if (ApplicationModel.steering_mode == 1)
                    {
                        steerInput = Mathf.Clamp(-steeringWheelsteerAngle / 1000.0f, -1.0f, 1.0f);
                    }
                    else
                    {
                        // This value is not negated, unlike the dead-zone test, and is limited to
                        // between -0.3 and 0.2: a tilt of 0.9 gives 0.3, capped to 0.2, and a tilt
                        // of -0.6 gives -0.2.
                        steerInput = Mathf.Clamp(Input.acceleration.x / 3, -1f, 1f);
                        if (steerInput > 0.2f)
                        {
                            steerInput = 0.2f;
                        }
                        if (steerInput < -0.3f)
                        {
                            steerInput = -0.3f;
                        }
                    }
                    updated_x_pos_of_target = false;
                }
                else
                {
                    smoothInput = false;
                    // The wheel angle is zeroed together with clearing smoothInput, so the
                    // self-steer and the next press start from zero.
                    steeringWheelsteerAngle = 0f;
                    float heading = transform.eulerAngles.y;
                    if (heading > 358f || heading < 2f)
                    {
                        steerInput = Mathf.Clamp(angleBetween1 / 60f, -1f, 1f);
                    }
                    else
                    {
                        steerInput = Mathf.Clamp(angleBetween1 / 60f, -1f, 1f);
                    }
                    GetComponent<Rigidbody>().angularDrag = 5f;
                }
            }
            else
            {
                steerInput = 0f;
            }
        }
        else
        {
            steerInput = 0f;
        }
        // Level 1 with auto_acc gives full throttle unless the car has crashed, and level 0 always
        // gives full throttle; touches below can still change it.
        throttleInput = 0f;
        if (ApplicationModel.auto_acc == 1 && ApplicationModel.level == 1 && !ApplicationModel.isCrashed)
        {
            throttleInput = 1f;
        }
        brakeInput = 0f;
        handbrakeInput = 0f;
        bool gearUp = false;
        bool gearDown = false;
        if (ApplicationModel.level == 0)
        {
            throttleInput = 1f;
        }
        left_released = true;
        right_released = true;
        // In button mode, only a finger on left or right during the loop below sets this flag
        // again.
        if (ApplicationModel.steering_mode == 0)
        {
            steeringWheelIsTouching = false;
        }
        // Defaults to the current gear, so every car that is not the player's keeps its gear.
        targetGear = drivetrain.gear;
        // Only the player's car reads touches; any other car using this controller gets only the
        // automatic inputs.
        if (gameObject == ApplicationModel.car)
        {
            int touchCount = Input.touchCount;
            ApplicationModel.horn = false;
            for (int i = 0; i < touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase != TouchPhase.Canceled && throttleButton != null && throttleButton.texture != null && throttleButton.texture.HitTest(touch.position))
                {
                    throttleInput = 1.0f;
                    Color color = throttleButton.texture.color;
                    color.a = throttleButton.alphaButtonDown;
                    throttleButton.texture.color = color;
                }
                if (ApplicationModel.steering_mode == 0)
                {
                    if (touch.phase != TouchPhase.Canceled && left != null && left.texture != null && left.texture.HitTest(touch.position))
                    {
                        // The base angle grows as the car slows: 60 normally, 80 below speed 20,
                        // 100 below 10, plus velo/50. At velo 15 this gives 80.3, which
                        // steering_mode 0 turns into about -0.27. If fingers are on both buttons,
                        // the touch handled later wins.
                        float angle = 60f;
                        if (gameObject.GetComponent<Drivetrain>().velo < 20f)
                        {
                            angle = 80f;
                        }
                        if (gameObject.GetComponent<Drivetrain>().velo < 10f)
                        {
                            angle = 100f;
                        }
                        angle += drivetrain.velo / 50f;
                        steeringWheelsteerAngle = angle;
                        left_released = false;
                        Color color = left.texture.color;
                        color.a = left.alphaButtonDown;
                        left.texture.color = color;
                    }
                    if (touch.phase != TouchPhase.Canceled && right != null && right.texture != null && right.texture.HitTest(touch.position))
                    {
                        float angle = 60f;
                        if (gameObject.GetComponent<Drivetrain>().velo < 20f)
                        {
                            angle = 80f;
                        }
                        if (gameObject.GetComponent<Drivetrain>().velo < 10f)
                        {
                            angle = 100f;
                        }
                        angle += drivetrain.velo / 50f;
                        steeringWheelsteerAngle = -angle;
                        right_released = false;
                        Color color = right.texture.color;
                        color.a = right.alphaButtonDown;
                        right.texture.color = color;
                    }
                }
                // Braking zeroes the throttle, but with auto_acc it leaves 0.1 and does not change
                // the button's alpha. A throttle touch later in the list can raise the throttle
                // again while the brake stays at 1.
                if (touch.phase != TouchPhase.Canceled && brakeButton != null && brakeButton.texture != null && brakeButton.texture.HitTest(touch.position))
                {
                    brakeInput = 1f;
                    throttleInput = 0f;
                    if (ApplicationModel.auto_acc == 1)
                    {
                        throttleInput = 0.1f;
                    }
                    else
                    {
                        Color color = brakeButton.texture.color;
                        color.a = brakeButton.alphaButtonDown;
                        brakeButton.texture.color = color;
                    }
                }
                if (touch.phase != TouchPhase.Canceled && handbrakeButton != null && handbrakeButton.texture != null && handbrakeButton.texture.HitTest(touch.position))
                {
                    // The horn sounds while any finger is on its button; it is cleared before the loop.
                    ApplicationModel.horn = true;
                    Color color = handbrakeButton.texture.color;
                    color.a = handbrakeButton.alphaButtonDown;
                    handbrakeButton.texture.color = color;
                }
                // The gear buttons react only in the Began phase, so holding a finger shifts once;
                // pressing both at once cancels out.
                if (touch.phase == TouchPhase.Began && gearUpButton != null && gearUpButton.texture != null && gearUpButton.texture.HitTest(touch.position))
                {
                    gearUp = true;
                    Color color = gearUpButton.texture.color;
                    color.a = gearUpButton.alphaButtonDown;
                    gearUpButton.texture.color = color;
                }
                if (touch.phase == TouchPhase.Began && gearDownButton != null && gearDownButton.texture != null && gearDownButton.texture.HitTest(touch.position))
                {
                    gearDown = true;
                    Color color = gearDownButton.texture.color;
                    color.a = gearDownButton.alphaButtonDown;
                    gearDownButton.texture.color = color;
                }
                // && binds tighter than ||, so each button is checked on its own; unlike the
                // checks above, this one does not skip Canceled touches.
                if (right != null && right.texture != null && right.texture.HitTest(touch.position) || left != null && left.texture != null && left.texture.HitTest(touch.position))
                {
                    steeringWheelIsTouching = true;
                }
            }
            targetGear = drivetrain.gear;
            if (gearUp && !gearDown)
            {
                targetGear++;
            }
            else if (gearDown && !gearUp)
            {
                targetGear--;
            }
            // From here on, every button not pressed in this call returns to its released alpha.
            if (throttleButton != null && throttleButton.texture != null && throttleInput < Mathf.Epsilon)
            {
                Color color = throttleButton.texture.color;
                color.a = throttleButton.alphaButtonReleased;
                throttleButton.texture.color = color;
            }
            if (left != null && left.texture != null && left_released)
            {
                Color color = left.texture.color;
                color.a = left.alphaButtonReleased;
                left.texture.color = color;
            }
            if (right != null && right.texture != null && right_released)
            {
                Color color = right.texture.color;
                color.a = right.alphaButtonReleased;
                right.texture.color = color;
            }
            // Nothing in this method presses horn, so its alpha is set to released on every call.
            if (horn != null && horn.texture != null)
            {
                Color color = horn.texture.color;
                color.a = horn.alphaButtonReleased;
                horn.texture.color = color;
            }
            if (brakeButton != null && brakeButton.texture != null)
            {
                // With auto_acc on and steering_mode other than 1, this method never changes the
                // brake button's alpha.
                if ((ApplicationModel.auto_acc == 0 || ApplicationModel.steering_mode == 1) && brakeInput < Mathf.Epsilon)
                {
                    Color color = brakeButton.texture.color;
                    color.a = brakeButton.alphaButtonReleased;
                    brakeButton.texture.color = color;
                }
            }
            if (handbrakeButton != null && handbrakeButton.texture != null && !ApplicationModel.horn)
            {
                Color color = handbrakeButton.texture.color;
                color.a = handbrakeButton.alphaButtonReleased;
                handbrakeButton.texture.color = color;
            }
            if (gearUpButton != null && gearUpButton.texture != null && !gearUp)
            {
                Color color = gearUpButton.texture.color;
                color.a = gearUpButton.alphaButtonReleased;
                gearUpButton.texture.color = color;
            }
            if (gearDownButton != null && gearDownButton.texture != null && !gearDown)
            {
                Color color = gearDownButton.texture.color;
                color.a = gearDownButton.alphaButtonReleased;
                gearDownButton.texture.color = color;
            }
        }
        // This speed cap runs last, so it overrides the touch inputs for every car. For example,
        // at velo 30 the product is 114, and a max_speed of 100 gives clutch 0.95 and throttle
        // 0.1.
        if (GetComponent<spcification>().max_speed < drivetrain.velo * 3.8f)
        {
            clutchInput = 0.95f;
            throttleInput = 0.1f;
        }
    }

    /// <summary>
    /// Scales x and width by Screen.width/800 and y and height by Screen.height/600; for example, x
    /// 400 on a 1600-wide screen becomes 800. It also stores the scaled position in rectX and
    /// rectY.
    /// </summary>
    Rect ResizeGUI(Rect _rect)
    {
        float x = _rect.width / 800;
        float width = x * Screen.width;
        float y = _rect.height / 600;
        float height = y * Screen.height;
        rectX = _rect.x / 800 * Screen.width;
        rectY = _rect.y / 600 * Screen.height;
        return new Rect(rectX, rectY, width, height);
    }

    /// <summary>
    /// Sets the grip factors, turns off ABS and TCS, and computes a starting wheel rectangle and
    /// centre; OnGUI recomputes both at level 1.
    /// </summary>
    void Awake()
    {
        GetComponent<Axles>().rearAxle.sidewaysGripFactor = 2f;
        GetComponent<Axles>().frontAxle.sidewaysGripFactor = 2f;
        GetComponent<Axles>().rearAxle.forwardGripFactor = 1f;
        GetComponent<Axles>().frontAxle.forwardGripFactor = 1f;
        ABS = false;
        TCS = false;
        isComp = false;
        steeringWheelIsTouching = false;
        steeringWheelTextureRect = ResizeGUI(new Rect(steeringWheelGuiScale - 160, Screen.height - steeringWheelGuiScale - 130, steeringWheelGuiScale, steeringWheelGuiScale));
        // GUI rectangles measure y from the top, but touch positions measure it from the bottom,
        // so the centre is flipped into touch coordinates.
        steeringWheelWheelCenter = new Vector2(steeringWheelTextureRect.x + steeringWheelTextureRect.width * 0.5f, Screen.height - steeringWheelTextureRect.y - steeringWheelTextureRect.height * 0.5f);
        steeringWheelsteerAngle = 0f;
        isWheel = false;
    }

    /// <summary>
    /// Run from OnGUI. While the wheel is held, it turns by how far the finger moves around the
    /// centre; otherwise it watches for a grab and eases the angle back to zero.
    /// </summary>
    void SteeringWheelControlling()
    {
        if (steeringWheelIsTouching)
        {
            // Only the finger that grabbed the wheel is followed; if no touch has that id,
            // touchPos keeps its last value.
            foreach (Touch touch in Input.touches)
            {
                if (touch.fingerId == touchId)
                {
                    touchPos = touch.position;
                    if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                    {
                        steeringWheelIsTouching = false;
                    }
                }
            }
            // Vector2.Angle is unsigned (0 to 180), so the finger's side of the centre picks the
            // sign. Moving from straight up to straight right gives 90 minus 0, which lowers the
            // angle by 90. Within 20 pixels of the centre the angle does not change.
            float angle = Vector2.Angle(Vector2.up, touchPos - steeringWheelWheelCenter);
            if (Vector2.Distance(touchPos, steeringWheelWheelCenter) > 20f)
            {
                if (touchPos.x > steeringWheelWheelCenter.x)
                {
                    steeringWheelsteerAngle -= angle - steeringWheelOldAngle;
                }
                else
                {
                    steeringWheelsteerAngle += angle - steeringWheelOldAngle;
                }
            }
            if (steeringWheelsteerAngle > steeringWheelMaximumSteerAngle)
            {
                steeringWheelsteerAngle = steeringWheelMaximumSteerAngle;
            }
            else if (steeringWheelsteerAngle < -steeringWheelMaximumSteerAngle)
            {
                steeringWheelsteerAngle = -steeringWheelMaximumSteerAngle;
            }
            // Updated even inside the 20-pixel zone, so the next move outside it does not jump.
            steeringWheelOldAngle = angle;
        }
        else
        {
            foreach (Touch touch in Input.touches)
            {
                // The touch y is flipped to match the top-down GUI rectangle. Storing the grab
                // angle keeps the wheel from jumping on the first move.
                if (touch.phase == TouchPhase.Began && steeringWheelTextureRect.Contains(new Vector2(touch.position.x, (Screen.height - touch.position.y))))
                {
                    steeringWheelIsTouching = true;
                    steeringWheelOldAngle = Vector2.Angle(Vector2.up, touch.position - steeringWheelWheelCenter);
                    touchId = touch.fingerId;
                }
            }
            if (!Mathf.Approximately(0f, steeringWheelsteerAngle))
            {
                // At 200 degrees per second and a deltaTime of 0.02, each pass removes 4 degrees;
                // when the step is larger than what remains, the angle snaps to 0 instead of
                // overshooting.
                float step = steeringWheelResetPosSpeed * Time.deltaTime;
                if (Mathf.Abs(step) > Mathf.Abs(steeringWheelsteerAngle))
                {
                    steeringWheelsteerAngle = 0f;
                }
                else if (steeringWheelsteerAngle > 0f)
                {
                    steeringWheelsteerAngle -= step;
                }
                else
                {
                    steeringWheelsteerAngle += step;
                }
            }
        }
    }

    /// <summary>
    /// Runs only at level 1 when isComp is false. It recomputes the wheel size and position every
    /// pass so they follow the screen size, then handles steering input.
    /// </summary>
    void OnGUI()
    {
        if (!isComp && ApplicationModel.level == 1)
        {
            if (right_released && left_released && ApplicationModel.steering_mode == 0)
            {
                steeringWheelIsTouching = false;
            }
            steeringWheelGuiScale = scale_widht(320);
            if (texture_menu != null)
            {
                texture_menu.pixelInset = new Rect(0f, 0f, scale_widht(120), scale_widht(65));
            }
            // On a 1366 by 730 screen this gives x 120, y 310 and a side of 320.
            steeringWheelTextureRect = new Rect(steeringWheelGuiScale - scale_widht(200), Screen.height - steeringWheelGuiScale - scale_height(100), steeringWheelGuiScale, steeringWheelGuiScale);
            steeringWheelWheelCenter = new Vector2(steeringWheelTextureRect.x + steeringWheelTextureRect.width * 0.5f, Screen.height - steeringWheelTextureRect.y - steeringWheelTextureRect.height * 0.5f);
            // The wheel is drawn rotated by the negated angle, and only in steering_mode 1;
            // restoring the matrix stops the rotation from affecting later GUI drawing.
            Matrix4x4 matrix = GUI.matrix;
            GUIUtility.RotateAroundPivot(-steeringWheelsteerAngle, steeringWheelTextureRect.center + steeringWheelPivotPos);
            if (ApplicationModel.steering_mode == 1)
            {
                GUI.DrawTexture(steeringWheelTextureRect, steeringWheelTexture);
            }
            GUI.matrix = matrix;
            SteeringWheelControlling();
        }
    }

    private void OnCollisionEnter(Collision collInfo)
    {
        if (gameObject == ApplicationModel.car) ApplicationModel.is_colliding = true;
        if (collInfo.contacts.Length > 0)
        {
            // Relative speed times 0.1, clamped, then multiplied by 0.3 plus how head-on the hit
            // is. A head-on hit at speed 10 gives 1.0, which is a crash. At speed 9 with a dot
            // product of 0.5 it gives 0.72, which is not. Any side-on hit gives at most 0.3.
            float impact = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.1f);
            impact *= Mathf.Clamp01(0.3f + Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
            if (impact > 0.8f && gameObject == ApplicationModel.car && ApplicationModel.level == 1)
            {
                ApplicationModel.isCrashed = true;
            }
            // Set on any contact by any car using this controller, not only the player's.
            game_controller.start_time_to_delay = true;
        }
    }

    /// <summary>
    /// is_colliding tells whether the player's car touches something; other cars leave it alone.
    /// </summary>
    void OnCollisionExit(Collision other)
    {
        if (gameObject == ApplicationModel.car) ApplicationModel.is_colliding = false;
    }

    /// <summary>
    /// Keeps the flag true while contact lasts, so it is set again after an Exit from one collider
    /// while another is still touching.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if (gameObject == ApplicationModel.car) ApplicationModel.is_colliding = true;
    }

    void OnTriggerEnter(Collider other)
    {
        // The trigger is found by object name, and only the player's car reports it.
        if (ApplicationModel.car == gameObject && other.gameObject.name == "next_part")
        {
            game_controller.next_part = true;
        }
    }

    int scale_widht(int input)
    {
        // Integer arithmetic: multiplying before dividing avoids truncating to 0. For example,
        // 1920 × 120 / 1366 gives 168.
        return Screen.width * input / 1366;
    }

    int scale_height(int input)
    {
        // On a 730-high screen the input is unchanged; at 1080, 100 becomes 147.
        return Screen.height * input / 730;
    }
}
