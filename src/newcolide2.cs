/*
 * Runs a timed parking challenge for the player vehicle in three scenes, chosen by scene name:
 * "unitycar222", "secondScene" and "third". Trigger callbacks set cube1 to cube4 while the car
 * overlaps the objects named Cube1 to Cube4. While firtly is active, Update counts timeLeft down
 * and turns those flags, plus the angle to target, into hint messages, a win, a timeout or a
 * crash. OnGUI draws the hint and countdown during play, and once time_over or win is set it hands
 * over to end(), which deactivates firtly, shows the result panel and compares the elapsed time
 * with the best time kept in PlayerPrefs under "timeLeft1" to "timeLeft3". initicialPlace resets a
 * round and writes any pending record; it is reached from the first playing frame of Update, from
 * the Replay buttons and from the "restrict" trigger, while in secondScene create_car also spawns
 * a second car with a randomly chosen body.
 */
using System;
using UnityEngine;

public class newcolide2 : MonoBehaviour
{
    public float colider;
    private CarCamerasController CarCamerasController;
    private GameObject targetGameObject;
    public GameObject SelfTargetGameObject;
    /// <summary>
    /// Degrees (0 to 180) between the car's forward axis and the direction to target, recomputed
    /// each playing frame. A value over 100 while on any pad gives the reverse-parking hint; a win
    /// needs under 9 in unitycar222 or under 10 in third.
    /// </summary>
    public float angleBetween;
    /// <summary>
    /// Reference point for angleBetween; create_car also hands it to the spawned car as target_1.
    /// </summary>
    public Transform target;

    /// <summary>
    /// Each flag is true while this object's collider is inside the trigger named Cube1 to Cube4.
    /// OnTriggerEnter sets it, and OnTriggerExit and initicialPlace clear it. Update reads the four
    /// together as a pattern to pick hints and decide a win.
    /// </summary>
    public bool cube1;
    public bool cube2;
    public bool cube3;
    public bool cube4;
    /// <summary>
    /// Only written when entering Cube1 or Cube2.
    /// </summary>
    public string info;

    public Light LF;


    /// <summary>
    /// Start replaces any Inspector value with the Light on the scene object named "indicator". The
    /// trigger callbacks and Update switch it off while the car is over a pad or inside
    /// camera_back.
    /// </summary>
    public Light indicator;

       
    /// <summary>
    /// Acts as the in-round switch. While it is active, Update runs the timer and hint logic and
    /// OnGUI draws the play HUD; end() deactivates it and initicialPlace activates it again. While
    /// it is inactive, Update holds the car still and runs the idle pose loop.
    /// </summary>
    public GameObject firtly;

    /// <summary>
    /// Stays 0 until the first playing frame, when Update calls initicialPlace and sets it to 1, so
    /// that first reset happens once per component instance.
    /// </summary>
    int i2;

    /// <summary>
    /// GUITexture overlays shown and hidden as a group. initicialPlace and the Replay/Next buttons
    /// enable them; they are hidden at start, on timeout, on a crash and in end(). change4 is set
    /// disabled in every one of those places.
    /// </summary>
    public GUITexture change;
    public GUITexture change1;
    public GUITexture change2;
    public GUITexture change3;
    public GUITexture change4;
    public GUITexture change5;
    public GUITexture change6;

    /// <summary>
    /// During play, text is hidden while the car is over any pad or inside camera_back, and it is
    /// rotated per scene; text2 is hidden only inside camera_back.
    /// </summary>
    public GameObject text;
    public GameObject text2;
    /// <summary>
    /// Scratch layout values, recomputed from screen size by Start, OnGUI and end() before each
    /// use, so Inspector values do not survive.
    /// </summary>
    public float buttonWidth;  
    public float buttonHeight; 
    public float buttonX;
    public float buttonY;


    /// <summary>
    /// Text of the HUD box. Several writers compete for it each frame, and in Update the last
    /// matching check wins.
    /// </summary>
    public string message;

    /// <summary>
    /// Seconds left in the round. It starts at GameTime and falls only while firtly is active and
    /// win is false, so on a win it freezes at the finishing value used for the time record.
    /// </summary>
    public float timeLeft;

	/// <summary>
	/// Prefab instantiated in Start, only if CarDynamics has no skidmarks assigned yet.
	/// </summary>
	public Skidmarks skidmarks;


    /// <summary>
    /// Set when OnCollisionStay sees an object named "Mini Cooper(Clone)".
    /// </summary>
    private bool creat_car_local;
    /// <summary>
    /// When MessTime is above 0, marks message for the enlarged, centred display in OnGUI. OnGUI
    /// clears it once MessTime drops to 1 or below for a message that has not been enlarged before.
    /// </summary>
    private bool isImortantMessage;
    /// <summary>
    /// Seconds of emphasis left for an important message. Update reduces it each playing frame, and
    /// whoever sets the message resets it to 3, 5 or 6.
    /// </summary>
    private float MessTime;

	/// <summary>
	/// Resets global time and audio state and the per-round fields, then picks GameTime (60 s for
	/// unitycar222 and secondScene, 180 s for third) and the HUD layout from the scene name. Runs
	/// after Awake, which matters for the create_new_car flag in secondScene.
	/// </summary>
	void Start () {
        result = 0;
        // Puts the game at normal speed with sound on, even if timeScale, volume or pause were
        // changed before this scene loaded.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        AudioListener.pause = false;
        showAd = false;
		For_trailer = GetComponent<for_trailer>();
        size = 0;

        // Clears the shared flag that also gates end(); while it is true, end() draws nothing.
        ApplicationModel.load = false;
        counter = 0;

            message2 = string.Empty;
            showCounter = 0;
            trailer = GameObject.Find("Scania Trailer");

            if(UnityEngine.Application.loadedLevelName == "unitycar222")
            {
                GameTime = 60;
                message = "Park between Yellow and RED car";
            }
            if (UnityEngine.Application.loadedLevelName == "secondScene")
            {
                GameTime = 60;
                // Spawns the extra car once here and clears the flag Awake raised, so the matching
                // check in Update does not spawn another.
                create_car(new Vector3(145.94f, 1.5f, 65f));
                ApplicationModel.create_new_car = false;
                text.transform.eulerAngles = new Vector3(0f, -90f, 0f);
                message = "Park between White and RED car";
            }
        
            if(UnityEngine.Application.loadedLevelName == "third")
            {
                GameTime = 180;
                message = "Park a Truck";
            }
        
        

        win = false;
        colided = false;
	    velocit = false;
        time_over = false;
		indicator  = GameObject.Find("indicator").GetComponent<Light>();
		// The overlays stay hidden until the first playing frame calls initicialPlace.
		change.enabled = false;
		change1.enabled = false;
		change2.enabled = false;
		change3.enabled = false;
		change4.enabled= false;
		change5.enabled = false;
        MessTime = 5;
        // Replaces whichever scene text was chosen above, so this text shows until a hint or
        // initicialPlace changes message.
        message = "Park a car in reverse";
        // Bottom-centred box: on a 1366x730 screen, width 240 and height 50 give buttonX 563 and
        // buttonY 680.
        buttonWidth  = scale_widht(240);
        // timeLeft copies GameTime; a scene not named above leaves GameTime at its default of 0.
        timeLeft = GameTime;
        buttonHeight   = scale_height(50);
        buttonX  = (Screen.width  - buttonWidth)  / 2;
        buttonY  = (Screen.height - buttonHeight) / 1;
		if(GetComponent<CarDynamics>().skidmarks==null && skidmarks)
				{
					GetComponent<CarDynamics>().skidmarks = (Skidmarks)Instantiate(skidmarks, Vector3.zero, Quaternion.identity);
				}
	}
    /// <summary>
    /// Built afresh by OnGUI on each play-time call; end() and one Update hint reuse the last one
    /// built.
    /// </summary>
    private GUIStyle myButtonStyle;
    /// <summary>
    /// Hint colour key read by OnGUI, either "red" or "green"; any other value leaves the default
    /// green.
    /// </summary>
    private string color = string.Empty;
    private bool time_over;
    /// <summary>
    /// velocity and velocit work as a pair: while win is true, Update zeroes the rigidbody each
    /// frame and raises velocit, and on the first frame after win clears, the stored velocity is
    /// written back and the flag is dropped.
    /// </summary>
    private Vector3 velocity = new Vector3(0f, 0f, 0f);
    private bool win;
    public Texture replay;
    private bool velocit;
    private bool colided;
    /// <summary>
    /// Set in end() when this run's time should replace the stored best for level 1, 2 or 3. The
    /// value in result is written, and the flag cleared, by Next Level, Other Levels or
    /// initicialPlace.
    /// </summary>
    private bool update1 = false;
    private bool update2 = false;
    private bool update3 = false;
    /// <summary>
    /// Elapsed seconds of the winning run, rounded, waiting to be written to PlayerPrefs.
    /// </summary>
    private int result = 0;
    /// <summary>
    /// The last message that already had its enlarged display; OnGUI does not enlarge the same text
    /// again until message changes.
    /// </summary>
    private string message2 = string.Empty;
    /// <summary>
    /// Seconds into the idle pose loop; it wraps to 0 after 1.6.
    /// </summary>
    private float counter = 0;
    /// <summary>
    /// Set by Next Level; end() then shows "Loading..." in the panel.
    /// </summary>
    private bool load = false;
    /// <summary>
    /// Font size of the result text in end().
    /// </summary>
    private int size = 0;
    /// <summary>
    /// Both are raised by initicialPlace. showAd2 lets end() request one ad per round and is
    /// cleared on that first request; showAd makes end() zero the steering angle.
    /// </summary>
    private bool showAd = false;
    private bool showAd2 = false;
    /// <summary>
    /// Found by the name "Scania Trailer" in Start; it is moved only in the third scene.
    /// </summary>
    private GameObject trailer;
    /// <summary>
    /// Incremented when end() requests an ad; reset to 0 by Other Levels.
    /// </summary>
    private int showCounter = 0;
    /// <summary>
    /// Round length in seconds, chosen per scene in Start.
    /// </summary>
    private int GameTime;
    /// <summary>
    /// Runs the round each frame. While firtly is active, it refreshes the angle to target, counts
    /// the timers down unless the round is won, then applies the branch for the current scene:
    /// first-frame reset, timeout, win test and hints. While firtly is inactive, it keeps the car
    /// still and, if no round time has passed yet, alternates the car between two preset poses.
    /// </summary>
    void Update()
    {
        if (firtly.active)
        {
            velocity = GetComponent<Rigidbody>().velocity;
            Vector3 v3To = target.position - transform.position;

            angleBetween = Vector3.Angle(transform.forward, v3To);

            // firtly.active is already known to be true here, so this splits on win alone.
            if (firtly.active && !win)
            {
                if (velocit)
                {
                    // velocity was reread from the rigidbody at the top of this frame, so this
                    // writes back the current velocity and mainly clears velocit.
                    GetComponent<Rigidbody>().velocity = velocity;
                    velocit = false;
                }
                // Frame-time countdown: at 60 fps, about 0.0167 s comes off per frame.
                timeLeft -= Time.deltaTime;
                if (UnityEngine.Application.loadedLevelName == "secondScene")
                {
                }
                MessTime -= Time.deltaTime;
            }
            else
            {
                // After a win, the car is pinned at zero velocity every frame.
                velocity = GetComponent<Rigidbody>().velocity;
                velocit = true;
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            // True for the whole second between 11 and 10 s left, so MessTime is held at 3 through
            // that second. The red warning then stays enlarged about two more seconds, until
            // MessTime reaches 1.
            if (timeLeft < 11 && timeLeft > 10)
            {
                message = "less than 10s left";
                isImortantMessage = true;
                MessTime = 3;
                color = "red";
            }
            if (UnityEngine.Application.loadedLevelName == "unitycar222")
            {
                // First playing frame of this scene: a full reset with the overlays turned on. i2
                // keeps this from repeating.
                if (i2 == 0 && firtly.active)
                {
                    initicialPlace();
                    i2 = 1;
                    change.enabled = true;
                    change1.enabled = true;
                    change2.enabled = true;
                    change3.enabled = true;
                    change4.enabled = false;
                    change5.enabled = true;
                }

                // Timeout: time_over makes OnGUI switch to end() on its next call.
                if (timeLeft < 0)
                {
                    time_over = true;
                    change.enabled = false;
                    change1.enabled = false;
                    change2.enabled = false;
                    change3.enabled = false;
                    change4.enabled = false;
                    change5.enabled = false;

                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                }


                // Touching any pad while facing more than 100 degrees away from target overrides
                // all other hints and skips the win test below.
                if ((cube1 || cube2 || cube3 || cube4) && angleBetween > 100)
                {
                    message = "Make a reverse parking!";
                    MessTime = 5;
                    isImortantMessage = true;
                }
                else
                {
                    // A win needs all four pads and under 9 degrees. Setting win stops the
                    // countdown in the branch above and makes OnGUI hand over to end().
                    if (cube1 == true && cube2 == true && cube3 == true && cube4 == true && angleBetween < 9)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                        message = "You have done it!";
                        win = true;
                    }
                    // The guidance light and text go away once any pad is reached; in this scene
                    // the else branch restores only the light.
                    if ((cube1 || cube2 || cube3 || cube4) && firtly.active)
                    {
                        indicator.enabled = false;
                        text.SetActive(false);
                    }
                    else
                    {
                        indicator.enabled = true;
                    }
                    // Each two-pad pattern below picks a hint. The checks run in order and do not
                    // stop, so a later match overwrites message.
                    if (cube1 == false && cube2 == true && cube3 == true && cube4 == false)
                    {
                        message = "Move closer to red car";
                        color = "green";
                        isImortantMessage = true;
                        MessTime = 3;
                    }
                    if (cube1 == true && cube2 == false && cube3 == false && cube4 == true)
                    {
                        message = "Move closer to yellow car";
                        color = "green";
                        isImortantMessage = true;
                        MessTime = 3;
                        myButtonStyle.normal.textColor = Color.green;
                        myButtonStyle.hover.textColor = Color.green;
                    }
                    if (cube1 == false && cube2 == false && cube3 == true && cube4 == true)
                    {
                        message = "Move to back";
                        color = "green";
                        isImortantMessage = true;
                        MessTime = 3;
                    }
                    if (cube1 == true && cube2 == true && cube3 == false && cube4 == false)
                    {
                        message = "Move to front"	;
                        color = "green";
                        isImortantMessage = true;
                        MessTime = 3;
                    }

                    // Three of four pads gives "Park a car straight". This sets no MessTime, so
                    // the emphasis lasts only as long as the MessTime left over from an earlier
                    // message.
                    if ((cube1 == false && cube2 == true && cube3 == true && cube4 == true) ||
                        (cube1 == true && cube2 == false && cube3 == true && cube4 == true) ||
                        (cube1 == true && cube2 == true && cube3 == false && cube4 == true) ||
                        (cube1 == true && cube2 == true && cube3 == true && cube4 == false))
                    {
                        message = "Park a car straight";
                        color = "green";
                        isImortantMessage = true;
                    }
                }

            }
            if (UnityEngine.Application.loadedLevelName == "secondScene")
            {
                // create_new_car is raised by Awake and cleared by Start after its spawn. If it is
                // true again, create_car runs at a second spot and reuses the existing spawned
                // car, swapping only its body.
                if(ApplicationModel.create_new_car)
                {
                    create_car(new Vector3(144.34f,1.5f,5f));
                    ApplicationModel.create_new_car = false;
                }
                if (i2 == 0 && firtly.active)
                {
                    initicialPlace();
                    i2 = 1;
                    change.enabled = true;
                    change1.enabled = true;
                    change2.enabled = true;
                    change3.enabled = true;
                    change4.enabled = false;
                    change5.enabled = true;
                }

                if (timeLeft < 0)
                {
                    time_over = true;
                    change.enabled = false;
                    change1.enabled = false;
                    change2.enabled = false;
                    change3.enabled = false;
                    change4.enabled = false;
                    change5.enabled = false;

                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                }



                // Here a win needs only the four pads; angleBetween is not checked.
                if (cube1 == true && cube2 == true && cube3 == true && cube4 == true)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    message = "You have done it!";
                    win = true;
                }
                if ((cube1 || cube2 || cube3 || cube4) && firtly.active)
                {
                    indicator.enabled = false;
                    text.SetActive(false);
                }
                else
                {
                    indicator.enabled = true;
                }
                // Each of these four two-pad patterns maps to one directional hint; only the first
                // uses red text.
                if (cube1 == true && cube2 == true && cube3 == false && cube4 == false)
                {
                    message = "Move closer to middle of road";
                    color = "red";
                    isImortantMessage = true;
                    MessTime = 3;
                }
                if (cube1 == false && cube2 == false && cube3 == true && cube4 == true)
                {
                    message = "Move closer to edge of road";
                    color = "green";
                    isImortantMessage = true;
                    MessTime = 3;
                }

                if (cube1 == false && cube2 == true && cube3 == false && cube4 == true)
                {
                    message = "Move closer to RED car";
                    color = "green";
                    isImortantMessage = true;
                    MessTime = 3;
                }
                if (cube1 == true && cube2 == false && cube3 == true && cube4 == false)
                {
                    message = "Move closer to WHITE car";
                    color = "green";
                    isImortantMessage = true;
                    MessTime = 3;
                }


                // Besides the three-pad cases, this also covers cube1 with cube4 and cube2 with
                // cube3, which have no hint of their own in this scene.
                if ((cube1 == false && cube2 == true && cube3 == true && cube4 == true) ||
                    (cube1 == true && cube2 == false && cube3 == true && cube4 == true) ||
                    (cube1 == true && cube2 == true && cube3 == false && cube4 == true) ||
                    (cube1 == true && cube2 == true && cube3 == true && cube4 == false)
                    || (cube1 == true && cube2 == false && cube3 == false && cube4 == true)
                    || (cube1 == false && cube2 == true && cube3 == true && cube4 == false))
                {
                    message = "Park a car straight";
                    color = "green";
                    isImortantMessage = true;
                }



            }
            if (UnityEngine.Application.loadedLevelName == "third")
            {


                    // Cleared on every frame of this scene.
                    change4.enabled = false;
                    // Col_detecter being active counts as a crash. The round ends as time_over
                    // with colided set, so end() shows "Car Damaged".
                    if (Col_detecter.active)
                    {
                        colided = true;
                        time_over = true;
                        change.enabled = false;
                        change1.enabled = false;
                        change2.enabled = false;
                        change3.enabled = false;
                        change4.enabled = false;
                        change5.enabled = false;
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    }
                    if (i2 == 0 && firtly.active)
                    {
                        initicialPlace();
                        i2 = 1;
                        change.enabled = true;
                        change1.enabled = true;
                        change2.enabled = true;
                        change3.enabled = true;
                        change4.enabled = false;
                        change5.enabled = true;
                    }

                    if (timeLeft < 0)
                    {
                        time_over = true;
                        change.enabled = false;
                        change1.enabled = false;
                        change2.enabled = false;
                        change3.enabled = false;
                        change4.enabled = false;
                        change5.enabled = false;
                        GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    }


                    // checker counts like a pad for hiding the guides. Unlike the other scenes,
                    // the else branch here shows text again as well as the light.
                    if ((cube1 || cube2 || cube3 || cube4 || checker.active) && firtly.active)
                    {

                        indicator.enabled = false;
                        text.SetActive(false);
                    }
                    else
                    {
                        indicator.enabled = true;
                        text.SetActive(true);
                    }

                    if ((cube1 || cube2 || cube3 || cube4) && angleBetween > 100)
                    {
                        message = "Make a reverse parking!";
                        MessTime = 5;
                        isImortantMessage = true;
                    }
                    else
                    {
                        // The win here uses cube1, cube2 and the checker object with under 10
                        // degrees; cube3 and cube4 are not required.
                        if (cube1 == true && cube2 == true && checker.active && angleBetween < 10)
                        {
                            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                            message = "You have done it!";
                            win = true;
                        }
                        // Both cube1 and cube2 are reached while checker is still inactive.
                        if (cube1 == true && cube2 == true && !checker.active)
                        {
                            message = "Move to back";
                            color = "green";
                            isImortantMessage = true;
                            MessTime = 3;
                        }

                        if (cube1 == false && cube2 == false && cube3 == true && cube4 == true)
                        {
                            message = "Move closer to edge of road";
                            color = "green";
                            isImortantMessage = true;
                            MessTime = 3;
                        }

                        if (cube1 == false && cube2 == true && cube3 == false && cube4 == true)
                        {
                            message = "Move closer to middle";
                            color = "green";
                            isImortantMessage = true;
                            MessTime = 3;
                        }
                        if (cube1 == true && cube2 == false && cube3 == true && cube4 == false)
                        {
                            message = "Move closer to middle";
                            color = "green";
                            isImortantMessage = true;
                            MessTime = 3;
                        }


                        // A later match replaces earlier hints. For example, cube1, cube2 and
                        // cube3 on with checker inactive first gives "Move to back", then this
                        // check replaces it with "Park a car straight".
                        if ((cube1 == false && cube2 == true && cube3 == true && cube4 == true) ||
                            (cube1 == true && cube2 == false && cube3 == true && cube4 == true) ||
                            (cube1 == true && cube2 == true && cube3 == false && cube4 == true) ||
                            (cube1 == true && cube2 == true && cube3 == true && cube4 == false) ||
                            (cube1 == true && cube2 == false && cube3 == false && cube4 == true) ||
                            (cube1 == false && cube2 == true && cube3 == true && cube4 == false))
                        {
                            message = "Park a car straight";
                            color = "green";
                            isImortantMessage = true;
                        }
                    }
        }
        
            }
            // Idle loop while no round is running. counter runs from 0 to 1.6 s: the first second
            // applies pose A, the next 0.6 s applies pose B, then it wraps. Poses are applied only
            // while timeLeft still equals GameTime; after a finished round the car is only held
            // still.
            if (!firtly.active)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                counter += Time.deltaTime;
                if (counter <= 1)
                {
                    // The exact float compare holds because timeLeft is assigned straight from
                    // GameTime in Start and initicialPlace and has not been decremented yet.
                    if (UnityEngine.Application.loadedLevelName == "secondScene" && firtly.active == false && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(140.943f, 1.464f, 120.8126f);
                        transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    if (UnityEngine.Application.loadedLevelName == "unitycar222" && firtly.active == false  && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(147f, 0.76f, 76.29f);
                        transform.eulerAngles = new Vector3(0, 249.3f, 0);
                    }
                    if (UnityEngine.Application.loadedLevelName == "third" && firtly.active == false && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(580.86f, 87.127f, 956.64f);
                        transform.eulerAngles = new Vector3(0, 361.3f, 0);
                        // In third, the trailer is moved along with the truck so the two keep
                        // their relative placement.
                        trailer.transform.position = new Vector3(580.27f, 88.78f, 944f);
                        trailer.transform.eulerAngles = new Vector3(0, 361.57f, 0);
                    }
                }
                if (counter > 1 && counter <= 1.6)
                {

                    if (UnityEngine.Application.loadedLevelName == "secondScene" && firtly.active == false && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(137.62f, 1.464f, 78.23f);
                    }
                    if (UnityEngine.Application.loadedLevelName == "unitycar222" && firtly.active == false && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(115.18f, 0.73f, 82.26f);
                        transform.eulerAngles = new Vector3(0, 180, 0);
                    }
                    if (UnityEngine.Application.loadedLevelName == "third" && firtly.active == false && timeLeft == GameTime)
                    {
                        transform.position = new Vector3(704.84f, 87.39036f, 927.9099f);
                        transform.eulerAngles = new Vector3(0, 320.3f, 0);
                        trailer.transform.position = new Vector3(712.5f, 88.74f, 918f);
                        trailer.transform.eulerAngles = new Vector3(0, 320.3f, 0);
                    }
            }
                if (counter > 1.6)
                {
                    counter = 0;
                }
            }
        }

    /// <summary>
    /// Draws the play HUD while a round is running (firtly active, neither time_over nor win), and
    /// otherwise the result panel through end(). Unity may call OnGUI several times per frame for
    /// layout and repaint events, so end() and its side effects run on each call.
    /// </summary>
    void OnGUI()
    {
        if (firtly.active == true && time_over == false && win == false)
        {


            buttonWidth = scale_widht(420);
            buttonX = (Screen.width - buttonWidth) / 2;
            buttonHeight = scale_height(50);
            buttonY = 0;
            // A fresh style on each call, copied from the skin's button style, so colours and size
            // do not carry over between calls.
            myButtonStyle = new GUIStyle(GUI.skin.button);
            myButtonStyle.fontSize = scale_widht(20);
            myButtonStyle.normal.textColor = Color.green;
            myButtonStyle.hover.textColor = Color.green;

            

            if (color == "red")
            {
                myButtonStyle.normal.textColor = Color.red;
                myButtonStyle.hover.textColor = Color.red;
            }

            if (color == "green")
            {
                myButtonStyle.normal.textColor = Color.green;
                myButtonStyle.hover.textColor = Color.green;
            }
           
                // Loads the comic font through Resources on each call; the size of 25 here
                // replaces the 20 set above.
                Font comic = (Font)Resources.Load("Fonts/comic", typeof(Font));
                myButtonStyle.font = comic;
                myButtonStyle.fontSize = scale_widht(25);
            
            
            // Emphasis: a new important message gets a 35-unit font and a 540-unit-wide box placed
            // a third of the way down. For example, on a 730-high screen with a box height of 50,
            // that is y = 226. When MessTime falls to 1 or below, the emphasis ends and message2
            // remembers the text.
            if (isImortantMessage && MessTime > 0)
            {
                if(!message.Equals(message2))
                {
                myButtonStyle.fontSize = scale_widht(35);
                buttonWidth = scale_widht(540);
                buttonX = (Screen.width - buttonWidth) / 2;
                buttonY = (Screen.height - buttonHeight) / 3;

                if (MessTime <= 1)
                {
                    MessTime = 0;
                    isImortantMessage = false;
                    message2 = message;
                }
                }
            }
            myButtonStyle.alignment = TextAnchor.UpperCenter;
            // Ordinary messages get an extra empty box underneath, which doubles the box
            // background; emphasised ones are drawn once.
            if (!isImortantMessage)
            {
                GUI.Box(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), string.Empty, myButtonStyle);
            }
            GUI.Box(new Rect(buttonX, buttonY, buttonWidth, buttonHeight), message, myButtonStyle);


            myButtonStyle.normal.textColor = Color.red;
            myButtonStyle.hover.textColor = Color.red;
            myButtonStyle.fontSize = scale_widht(30);
            buttonX = (Screen.width - buttonWidth) / 2;

            // Countdown box in the top-left corner, red and 200 units wide; Mathf.RoundToInt turns
            // 9.6 s into "Left:10 s".
            buttonWidth = scale_widht(200);
            buttonX = (Screen.width - buttonWidth) / 2;
            GUI.Box(new Rect(scale_widht(5), scale_height(5), buttonWidth, scale_height(50)), string.Empty, myButtonStyle);
            GUI.Box(new Rect(scale_widht(5), scale_height(5), buttonWidth, scale_height(50)), "Left:" + Mathf.RoundToInt(timeLeft) + " s", myButtonStyle);
        }
        // Either ending flag hands over to end() on every call until initicialPlace clears them.
        if (time_over == true || win == true)
        {
            end();
        }
    }

    /// <summary>
    /// Draws the end-of-round panel and handles its buttons. Nothing at all happens while
    /// ApplicationModel.menu_3 or ApplicationModel.load is true, and the Other Levels button sets
    /// both. Each call deactivates firtly, hides the overlays, builds the result text per scene,
    /// then lays out the panel and its buttons inside a GUI group centred on screen.
    /// </summary>
    private void end()
    {
        if (!ApplicationModel.menu_3 && !ApplicationModel.load)
        {
            if (showAd2 == true)
            {
				showCounter++;
                showAd2 = false;
                // Requests an ad through appodeal_show. Because showAd2 is cleared just above,
                // only the first end() call after initicialPlace reaches this.
                appodeal_show.Appodeal_show_ad(3);
            }

        
        // space and ex are extra vertical offsets. ex is set only on a win, pushing the buttons
        // below the longer result text.
        float space = scale_height(80);
        int ex = 0;
        
        buttonWidth = scale_widht(470);
        buttonHeight = scale_height(500);

		 
        // Ends the round for Update: the timer and hint logic stop and the idle branch takes over,
        // holding the car still.
        firtly.SetActive(false);
        string str = string.Empty;
        string button1 = string.Empty;
        string button2 = string.Empty;
        
        change.enabled = false;
        change1.enabled = false;
        change2.enabled = false;
        change3.enabled = false;
        change4.enabled = false;
        change5.enabled = false;

        if (UnityEngine.Application.loadedLevelName == "unitycar222")
        {

            
            

            button1 = "Reverse Parking";
            message = "Park between Yellow and Red car";
            button2 = "Parallel Parking";

            buttonWidth = scale_widht(500);
            buttonHeight = scale_height(420);

            myButtonStyle.normal.textColor = Color.green;
            myButtonStyle.hover.textColor = Color.green;
            
            if (win)
            {
                myButtonStyle.normal.textColor = Color.green;
                myButtonStyle.hover.textColor = Color.green;
                ex = scale_height(40);

                // Best-time rule, repeated per scene with its own key and flag. A stored 0 means
                // no record, so the first win is always recorded. With GameTime 60, timeLeft 38.2
                // gives 22 s; against a stored 25 that is a new record, so result becomes 22 and
                // update1 is set. timeLeft 32.4 gives 28 s; since 25 <= 28, both times are shown
                // and nothing is saved.
                if (PlayerPrefs.GetInt("timeLeft1") == 0)
                {
                    update1 = true;
                    result = Mathf.RoundToInt(GameTime - timeLeft);
                    str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                }
                else
                {
                    if (PlayerPrefs.GetInt("timeLeft1") > Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        str = "You have done it faster! \n Your new time is " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                        update1 = true;
                        result = Mathf.RoundToInt(GameTime - timeLeft);
                    }
                    if (PlayerPrefs.GetInt("timeLeft1") <= Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        // The guard keeps this text from replacing the record message while a new
                        // record is still waiting to be saved.
                        if (!update1)
                        {
                            str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s" + "\n Your best result is  " + PlayerPrefs.GetInt("timeLeft1") + "s";
                        }
                    }

                }
            }
            else
            {
                str = "Time is over";
            }
        }

        
        
        if (UnityEngine.Application.loadedLevelName == "secondScene")
        {
            button2 = "Reverse Parking";
            button1 = "Parallel Parking";
            message = "Park between White and RED car";
            if (win)
            {
                buttonWidth = scale_widht(500);
                buttonHeight = scale_height(420);
                ex = scale_height(40);
                myButtonStyle.normal.textColor = Color.green;
                myButtonStyle.hover.textColor = Color.green;
                // Same rule as the first scene, stored under "timeLeft2".
                if (PlayerPrefs.GetInt("timeLeft2") == 0)
                {
                    update2 = true;
                    result = Mathf.RoundToInt(GameTime - timeLeft);
                    str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                }
                else
                {
                    if (PlayerPrefs.GetInt("timeLeft2") > Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        str = "You have done it faster! \n Your new time is " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                        update2 = true;
                        result = Mathf.RoundToInt(GameTime - timeLeft);
                    }
                    if (PlayerPrefs.GetInt("timeLeft2") <= Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        if (!update2)
                        {


                            str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s" + "\n Your best result is  " + PlayerPrefs.GetInt("timeLeft2") + "s";
                        }
                    }

                }
            }
            else
            {
                str = "Time is over";
            }

        }
        
        if (UnityEngine.Application.loadedLevelName == "third")
        {
            button2 = "Reverse Parking";
            button1 = "Parallel Parking";
            message = "Park between buildings car";
            if (win)
            {
                buttonWidth = scale_widht(500);
                buttonHeight = scale_height(420);
                ex = scale_height(40);
                myButtonStyle.normal.textColor = Color.green;
                myButtonStyle.hover.textColor = Color.green;

                // Same rule, stored under "timeLeft3".
                if (PlayerPrefs.GetInt("timeLeft3") == 0)
                {
                    update3 = true;
                    result = Mathf.RoundToInt(GameTime - timeLeft);
                    str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                }
                else
                {
                    if (PlayerPrefs.GetInt("timeLeft3") > Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        str = "You have done it faster! \n Your new time is " + Mathf.RoundToInt(GameTime - timeLeft) + "s";
                        update3 = true;
                        result = Mathf.RoundToInt(GameTime - timeLeft);
                    }
                    if (PlayerPrefs.GetInt("timeLeft3") <= Mathf.RoundToInt(GameTime - timeLeft))
                    {
                        if (!update3)
                        {


                            str = "You have done it in " + Mathf.RoundToInt(GameTime - timeLeft) + "s" + "\n Your best result is  " + PlayerPrefs.GetInt("timeLeft3") + "s";
                        }
                    }

                }
            }
            else
            {
                str = "Time is over";
            }
        }
        size = scale_widht(40);
        // A crash takes precedence over the scene text: "Car Damaged" in red with a 60-unit font.
        // A timeout without a crash gets "Time is over", also red and at the same size.
        if (colided == true)
        {
            myButtonStyle.normal.textColor = Color.red;
            myButtonStyle.hover.textColor = Color.red;
            str = "Car Damaged";
            size = scale_widht(60);
            if (showAd2 == true)
            {

            }
            
        }
        else
        {
            if (!win)
            {
                if (showAd2 == true)
                {
                    showCounter = 2;
                    showAd2 = false;
                }
                str = "Time is over";
                myButtonStyle.normal.textColor = Color.red;
                myButtonStyle.hover.textColor = Color.red;
                size = scale_widht(60);
            }
        
        }
        if (showAd2 == true && win == true)
        {
            showCounter = 2;
            showAd2 = false;
        }

        // showAd is raised by initicialPlace, so after any reset this centres the steering while
        // the panel is up.
        if(showAd)
        {
            GetComponent<MobileCarController>().steeringWheelsteerAngle = 0;
        }

        string s2t = "Replay";





            
    
        
        // After Next Level, the panel text becomes "Loading..." with a 70-unit font.
        if(load == true)
            {
                size = scale_widht(70);

                str = "Loading...";
            }
        // Loss panels are shorter, at 340 units, because they have only two buttons.
        if(win == false)
        {

            buttonWidth = scale_widht(500);
            buttonHeight = scale_height(340);

        }
        
        myButtonStyle.fontSize = size;

			myButtonStyle.fontSize = size;
            buttonX = (Screen.width - buttonWidth) / 2;
            // Centred panel: on a 1366x730 screen, a 500x420 win panel has its origin at (433,
            // 155).
            buttonY = (Screen.height - buttonHeight) / 2;
            // Rects up to EndGroup are relative to the panel's top-left corner; each branch below
            // closes the group itself.
            GUI.BeginGroup(new Rect(buttonX, buttonY, buttonWidth, buttonHeight));
            GUI.Box(new Rect(0, 0, buttonWidth, buttonHeight), string.Empty, myButtonStyle);
			GUI.Box(new Rect(0, 0, buttonWidth, buttonHeight), string.Empty, myButtonStyle);
			GUI.Box(new Rect(0, 0, buttonWidth, buttonHeight), str, myButtonStyle);
   

        myButtonStyle.normal.textColor = Color.green;
        myButtonStyle.hover.textColor = Color.green;
        if (win == true)
        {
            myButtonStyle.normal.textColor = Color.red;
            myButtonStyle.hover.textColor = Color.red;
        }


            if (win == true)
            {
                
                
                myButtonStyle.normal.textColor = Color.green;
                myButtonStyle.hover.textColor = Color.green;
                myButtonStyle.fontSize = scale_widht(60);
                // Win layout on a 730-high screen: ex is 40, so Next Level sits at y 140 (90
                // high), Replay at 240 (80 high) and Other Levels at 210 + 40 + 80 = 330 (70
                // high), inside a 420-high panel.
                if (GUI.Button(new Rect(scale_widht(10), (scale_height(100) + ex), buttonWidth - scale_widht(20), scale_height(90)), new GUIContent("Next Level", replay, "hint"), myButtonStyle))
                {
					time_over = false;
					timeLeft = 10;
					change.enabled = true;
					change1.enabled = true;
					change2.enabled = true;
					change3.enabled = true;
					change4.enabled= false;
					change5.enabled = true;
					GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
                    // Saves any pending record before leaving, then loads the next scene through
                    // load_next_level. win stays true, so the panel keeps drawing with
                    // "Loading...".
                    load = true;

                    if (update1)
                    {
                        PlayerPrefs.SetInt("timeLeft1", result);
                        update1 = false;
                    }

                    if (update2)
                    {
                        PlayerPrefs.SetInt("timeLeft2", result);
                        update2 = false;
                    }

                    if (update3)
                    {
                        PlayerPrefs.SetInt("timeLeft3", result);
                        update3 = false;
                    }
                    load_next_level();
                }
                myButtonStyle.fontSize = scale_widht(50);
                myButtonStyle.normal.textColor = Color.white;
                myButtonStyle.hover.textColor = Color.white;

                if (GUI.Button(new Rect(scale_widht(10), (scale_height(200) + ex), buttonWidth - scale_widht(20), scale_height(80)), new GUIContent(s2t, replay, "hint"), myButtonStyle))
                {
                    time_over = false;
                    timeLeft = 10;
                    change.enabled = true;
                    change1.enabled = true;
                    change2.enabled = true;
                    change3.enabled = true;
                    change4.enabled = false;
                    change5.enabled = true;
                    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                    // initicialPlace resets win, the pads, the timer (back to GameTime, replacing
                    // the 10 set above) and the pose, and writes any pending record.
                    initicialPlace();
                    colided = false;
                }
                myButtonStyle.normal.textColor = Color.white;
                myButtonStyle.hover.textColor = Color.white;
                // Saves pending records, then raises ApplicationModel.load and menu_3, which makes
                // end() draw nothing from the next call on; no scene is loaded here.
                if (GUI.Button(new Rect(scale_widht(10), scale_height(210) + ex + space, buttonWidth - scale_widht(20), scale_height(70)), "Other Levels", myButtonStyle))
                {
                    if (update1)
                    {
                        PlayerPrefs.SetInt("timeLeft1", result);
                        update1 = false;
                    }

                    if (update2)
                    {
                        PlayerPrefs.SetInt("timeLeft2", result);
                        update2 = false;
                    }

                    if (update3)
                    {
                        PlayerPrefs.SetInt("timeLeft3", result);
                        update3 = false;
                    }
                  
                    ApplicationModel.load = true;
                    
                    showCounter = 0;
                    ApplicationModel.menu_3 = true;
                    firtly.SetActive(false);
                }
                GUI.EndGroup();

            }
            else
            {
                myButtonStyle.fontSize = scale_widht(60);
                // Loss layout: Replay at y 100 and Other Levels at y 210 (ex is 0), each 90 high,
                // in a 340-high panel.
                if (GUI.Button(new Rect(scale_widht(10), (scale_height(100) + ex), buttonWidth - scale_widht(20), scale_height(90)), new GUIContent(s2t, replay, "hint"), myButtonStyle))
                {
					time_over = false;
					timeLeft = 10;
					change.enabled = true;
					change1.enabled = true;
					change2.enabled = true;
					change3.enabled = true;
					change4.enabled= false;
					change5.enabled = true;
					GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
					initicialPlace();
                    colided = false;
                }
                myButtonStyle.fontSize = scale_widht(50);
                myButtonStyle.normal.textColor = Color.white;
                myButtonStyle.hover.textColor = Color.white;

                if (GUI.Button(new Rect(scale_widht(10), (scale_height(210) + ex), buttonWidth - scale_widht(20), scale_height(90)), "Other Levels", myButtonStyle))
                {
                    if (update1)
                    {
                        PlayerPrefs.SetInt("timeLeft1", result);
                        update1 = false;
                    }

                    if (update2)
                    {
                        PlayerPrefs.SetInt("timeLeft2", result);
                        update2 = false;
                    }

                    if (update3)
                    {
                        PlayerPrefs.SetInt("timeLeft3", result);
                        update3 = false;
                    }
               
                    ApplicationModel.load = true;
                    
                    showCounter = 0;
                    ApplicationModel.menu_3 = true;
                    firtly.SetActive(false);
                }
                GUI.EndGroup();

            }
        }
        
    }
    
    /// <summary>
    /// Reacts according to the name of the trigger object. camera_back hides the guides,
    /// second_camera_trigger turns on second_camera_change during play, restrict resets the round,
    /// and Cube1 to Cube4 set the pad flags.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.name == "camera_back")
        {

            if(UnityEngine.Application.loadedLevelName == "secondScene")
            {
                if(firtly.active == true)
                {
                    text.transform.eulerAngles = new Vector3(0,90,0);
                }
            }
            if (UnityEngine.Application.loadedLevelName == "unitycar222")
            {
                if (firtly.active == true)
                {
                    text.SetActive(false);
                }
            }
            text2.SetActive(false);
            indicator.enabled = false;
            if(firtly.active==true)
            {
                text.SetActive(false);
            }
        }

        // Runs after the block above for the same trigger, so in third the indicator that was just
        // switched off is turned back on, and text is turned to face 180 degrees.
        if(other.gameObject.name == "camera_back")
        {

            if(UnityEngine.Application.loadedLevelName == "third")
            {
                text.transform.eulerAngles = new Vector3(0,180,0);
                indicator.enabled = true;


            }
           
        }

        if(other.gameObject.name == "second_camera_trigger")
        {
            if (firtly.active == true)
            {
                second_camera_change.SetActive(true);
            }
        }
        
        // Entering restrict restarts the round at the scene's start pose with an emphasised
        // 6-second message, which replaces the message initicialPlace sets.
        if(other.gameObject.name == "restrict")
        {
            initicialPlace();
            if(UnityEngine.Application.loadedLevelName == "third")
            {
                message = "Let's park this big truck";
            }
            else
            {
                message = "Let's park a car";
            }


            isImortantMessage = true;
            MessTime = 6;
        }

        // Pad flags. OnTriggerExit clears them, so each is true only while the overlap lasts.
        if (other.gameObject.name == "Cube1")
        {
            cube1 = true;
            info = "cube1=true;";
            if(cube1 == true)
            {
            }
        }
        if (other.gameObject.name == "Cube2")
        {
            cube2 = true;
            info = "cube2=true;";
                if(cube2 == true)
                {
                }
        }
        if (other.gameObject.name == "Cube3")
        {
            cube3 = true;
        }
        if (other.gameObject.name == "Cube4")
        {
            cube4 = true;
        }
    }
    /// <summary>
    /// Scales a width given for a 1366-wide reference screen, in integer math with the product
    /// taken first: on a 1920-wide screen, 240 becomes 460800 / 1366 = 337.
    /// </summary>
    private int scale_widht(int input)
    {
        return Screen.width * input / 1366;
    }
    /// <summary>
    /// Same for heights, against a 730-high reference: on a 1080-high screen, 50 becomes 54000 /
    /// 730 = 73.
    /// </summary>
    private int scale_height(int input)
    {
        return Screen.height * input/ 730;
    }
    /// <summary>
    /// Level order is secondScene, unitycar222, third, truck_in_city; from any other scene nothing
    /// loads.
    /// </summary>
    void load_next_level()
    {
        if(UnityEngine.Application.loadedLevelName == "secondScene")
        {
            UnityEngine.Application.LoadLevel("unitycar222");
        }
        else 
        {
            if(UnityEngine.Application.loadedLevelName == "unitycar222")
            {
                UnityEngine.Application.LoadLevel("third");
            }
            else
            {
                if(UnityEngine.Application.loadedLevelName == "third")
                {
                    UnityEngine.Application.LoadLevel("truck_in_city");
                }
            }
        }
        
        
    }
        
        
    /// <summary>
    /// Starts or restarts a round. It raises the ad flags, activates firtly, restores audio, clears
    /// the win, crash and pad flags, writes any pending best time, restores timeLeft to GameTime
    /// and sets the Drivetrain gear to 2. It then moves the car, and in third the trailer, to the
    /// scene's start pose. Writing records here means a new best is not lost when a round restarts
    /// through Replay or the restrict trigger.
    /// </summary>
    void initicialPlace()
    {
        ApplicationModel.isInit = true;
        GetComponent<MobileCarController>().steeringWheelsteerAngle = 0;
        showAd = true;
        showAd2 = true;
        firtly.SetActive(true);
        AudioListener.volume = 1;
        AudioListener.pause = false;
        

            win = false;
            colided = false;
            cube1 = false;
            cube2 = false;
            cube3 = false;
            cube4 = false;
            if (update1)
            {
                PlayerPrefs.SetInt("timeLeft1", result);
                update1 = false;
            }

            if (update2)
            {
                PlayerPrefs.SetInt("timeLeft2", result);
                update2 = false;
            }

            if (update3)
            {
                PlayerPrefs.SetInt("timeLeft3", result);
                update3 = false;
            }
            timeLeft = GameTime;
          
            GetComponent<Drivetrain>().gear = 2;
        
        if (UnityEngine.Application.loadedLevelName == "third")
        {

            // The truck level's extra objects are switched off, so a leftover active Col_detecter
            // or checker cannot end or win the new round at once.
            checker.SetActive(false);
            Col_detecter.SetActive(false);
            second_camera_change.SetActive(false);
            text.transform.eulerAngles = new Vector3(0, -90, 0);
            transform.position = new Vector3(704.84f, 87.39036f, 927.9099f);
            transform.eulerAngles = new Vector3(0, 320.3f, 0);
            trailer.transform.position = new Vector3(712.5f, 88.74f, 918f);
            trailer.transform.eulerAngles = new Vector3(0, 320.3f, 0);

            // Angular and linear velocities of both bodies are zeroed so the truck and trailer
            // carry no motion into the new pose.
            trailer.transform.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
            transform.GetComponent<Rigidbody>().angularVelocity = new Vector3(0, 0, 0);
            transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            trailer.transform.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
                
            message = "Park between buildings";
            firtly.SetActive(true);
            ApplicationModel.third_cam = false;
            Col_detecter.SetActive(false);
        }
        if (UnityEngine.Application.loadedLevelName == "unitycar222")
        {
          
           
            transform.position = new Vector3(135.84f, 0.76f, 73.499f);
            transform.eulerAngles = new Vector3(0, 256.3f, 0);
  
            message = "Park between Yellow and RED car";
            firtly.SetActive(true);
        }
        if (UnityEngine.Application.loadedLevelName == "secondScene")
        {
            text.transform.eulerAngles = new Vector3(0, 180, 0);
            transform.position = new Vector3(140.943f, 1.464f, 109.8126f);
            transform.eulerAngles = new Vector3(0, 180 ,0);
            message = "Park between White and RED car";
        }
        
        
        colided = false;
	    GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
    }
    void OnCollision(Collision collisionInfo)
    {
        Debug.Log(collisionInfo.gameObject.name);

    }
	
    /// <summary>
    /// Called each physics step while touching another collider. Unless timeLeft is strictly
    /// between 175 and 180, any contact ends the round as a crash. Only third has GameTime 180, so
    /// there contact is forgiven during roughly the first 5 seconds of countdown; in the 60-second
    /// scenes, any contact ends the round.
    /// </summary>
    void OnCollisionStay(Collision collisionInfo)
    {
        Debug.Log(collisionInfo.gameObject.name);
        if(collisionInfo.gameObject.name == "Mini Cooper(Clone)")
        {
            creat_car_local = true;
        }
            if(timeLeft < 180 && timeLeft > 175)
            {
                colided = false;
            }
            else
            {
         	   colided = true;
               time_over = true;
            change.enabled = false;
            change1.enabled = false;
            change2.enabled = false;
            change3.enabled = false;
            change4.enabled = false;
            change5.enabled = false;
            GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        }
      }

    /// <summary>
    /// Undoes OnTriggerEnter's guide changes for camera_back and second_camera_trigger, and clears
    /// the pad flags.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
      
            if (other.gameObject.name == "camera_back")
            {
                text2.SetActive(true);
                indicator.enabled = true;
                if (firtly.active == true)
                {
                    text.SetActive(true);
                }
            }

            if(other.gameObject.name == "second_camera_trigger")
            {
                
                second_camera_change.SetActive(false);
            }

            if (other.gameObject.name == "Cube1")
            {
                cube1 = false;
            }
            if (other.gameObject.name == "Cube2")
            {
                cube2 = false;
            }
            if (other.gameObject.name == "Cube3")
            {
                cube3 = false;
            }
            if (other.gameObject.name == "Cube4")
            {
                cube4 = false;
            }
        
    }

    /// <summary>
    /// Runs before Start, raising the shared flag that Start consumes in secondScene after spawning
    /// the car.
    /// </summary>
    void Awake()
    {
        ApplicationModel.create_new_car = true;
    }

	/// <summary>
	/// Extra trigger object of the third scene. It counts as a pad for hiding the guides, is
	/// required for the win there, and is disabled by initicialPlace.
	/// </summary>
	public GameObject checker;
	private CarCameras carCameras;
    /// <summary>
    /// Being active means a crash in third; disabled by initicialPlace.
    /// </summary>
    public GameObject Col_detecter;
    /// <summary>
    /// Turned on while the car is inside second_camera_trigger during play, and turned off on exit
    /// and by initicialPlace.
    /// </summary>
    public GameObject second_camera_change;
    /// <summary>
    /// Spawns or re-bodies the second car in secondScene. The first call instantiates the "Mini
    /// Cooper" resource and strips its own body; later calls keep that car and destroy only the
    /// body added last time. A random body prefab is then parented to it with per-body offsets,
    /// wheel positions and radius. Finally the car is placed at pos_car and set up for the mouse
    /// controller.
    /// </summary>
    void create_car(Vector3 pos_car)
    {
        // The int overload of Random.Range excludes the maximum, so this yields 1 to 6.
        int randominteger = UnityEngine.Random.Range(1, 7);
        GameObject real_back;
        GameObject real_fornt;
        GameObject real_right;
        GameObject real_left;
        GameObject new_body = null;

        if (randominteger < 8)
        {
            
            if(mini == null)
            {
                mini = (GameObject)Instantiate(Resources.Load("Mini Cooper"));
                Destroy(mini.transform.FindChild("body").gameObject);
                Debug.Log("it is null");
            }
            else
            {
                
                // Instantiate names its copy after the prefab with "(Clone)" added, and
                // name_of_new_body holds that name from the previous call, so this finds the old
                // body.
                Destroy(mini.transform.FindChild(name_of_new_body).gameObject);
            }
            
            
            
            mini.GetComponent<SoundController>().engineNoThrottle = engineNoThrottle;
            mini.GetComponent<SoundController>().engineThrottle = engineThrottle;
            // The local names do not match the wheels: real_back is WheelFL, real_fornt is
            // WheelFR, real_right is WheelRR and real_left is WheelRL.
            GameObject wheels_obj = mini.transform.FindChild("Wheels").gameObject;
            real_back = wheels_obj.transform.FindChild("WheelFL").gameObject;
            real_fornt = wheels_obj.transform.FindChild("WheelFR").gameObject;
            real_right = wheels_obj.transform.FindChild("WheelRR").gameObject;
            real_left = wheels_obj.transform.FindChild("WheelRL").gameObject;

            if (randominteger == 1)
            {
                new_body = (GameObject)Instantiate(Resources.Load("SUV"));
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(0.94f, 1f, 1f);
                new_body.transform.localPosition = new Vector3(-0.03f, -1.063f, -0.732f);
                // The wheel container is scaled by 1.2, and all four wheels get radius 0.4 with
                // new local positions.
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.74f, -0.27f, -1.681f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.681f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;
                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            if (randominteger == 2)
            {
                new_body = (GameObject)Instantiate(Resources.Load("Taxi"));
                // Scale is set before parenting here. Assigning transform.parent keeps the
                // world-space scale, so the local scale that results is adjusted for the parent's
                // scale.
                new_body.transform.localScale = new Vector3(0.88f, 0.85f, 0.85f);

                new_body.transform.parent = mini.transform;
                new_body.transform.localPosition = new Vector3(-0.025f, -0.873f, -0.482f);
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.74f, -0.27f, -1.681f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.681f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;
                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            if (randominteger == 3)
            {
                new_body = (GameObject)Instantiate(Resources.Load("Saloon"));
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(0.76f, 0.94f, 0.83f);
                new_body.transform.localPosition = new Vector3(-0.09f, -0.963f, -0.482f);
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.73f, -0.27f, -1.761f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.751f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;
                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
            if (randominteger == 4)
            {
                new_body = (GameObject)Instantiate(Resources.Load("CopCar"));
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(0.95f, 0.88f, 0.92f);
                new_body.transform.localPosition = new Vector3(-0.098f, -0.873f, -1.202f);
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.74f, -0.27f, -1.681f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.681f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;
                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            if (randominteger == 5)
            {
                new_body = (GameObject)Instantiate(Resources.Load("Coupe"));
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(0.88f, 0.88f, 0.88f);
                new_body.transform.localPosition = new Vector3(-1.788f, -0.873f, -0.359f);
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.74f, -0.27f, -1.681f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.681f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;
                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }


            if (randominteger == 6)
            {
                new_body = (GameObject)Instantiate(Resources.Load("Pickup_Truck"));
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(1f, 1f, 0.88f);
                new_body.transform.localPosition = new Vector3(-0.09f, -0.02f, -0.45f);

                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.74f, -0.27f, -1.681f);
                real_left.transform.localPosition = new Vector3(-0.849f, -0.27f, -1.681f);
                real_back.transform.localPosition = new Vector3(-0.85f, -0.27f, 1.135f);
                real_fornt.transform.localPosition = new Vector3(0.7f, -0.27f, 1.141f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f;

                new_body.transform.localEulerAngles = new Vector3(0, 0, 0);
            }

            if (randominteger == 7)
            {
                new_body = (GameObject)Instantiate(Resources.Load("Limo"));
                GameObject collider = mini.transform.FindChild("Collider").gameObject;
                collider.transform.localScale = new Vector3(1.25f,1.15f,2.07f);
                new_body.transform.parent = mini.transform;

                new_body.transform.localScale = new Vector3(1f, 1f, 0.97f);
                new_body.transform.localPosition = new Vector3(-0.18f, -1.03f, -0.44f);
                new_body.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                wheels_obj.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
                real_right.transform.localPosition = new Vector3(0.6f,-0.29f,-3.118f);
                real_left.transform.localPosition = new Vector3(-0.939f, -0.29f, -3.123f);
                real_back.transform.localPosition = new Vector3(-0.916f, -0.308f, 2.585f);
                real_fornt.transform.localPosition = new Vector3(0.634f, -0.308f, 2.62f);
                real_right.transform.GetComponent<Wheel>().radius = 0.4f;
                real_left.transform.GetComponent<Wheel>().radius = 0.4f;
                real_back.transform.GetComponent<Wheel>().radius = 0.4f;
                real_fornt.transform.GetComponent<Wheel>().radius = 0.4f; 

            }

            // Remembered so the next call can find and destroy this body.
            name_of_new_body = new_body.name;
        }

        if (randominteger == 8)
        {
            mini = (GameObject)Instantiate(Resources.Load("Nissan R34"));
        }
        if (randominteger == 9)
        {
            mini = (GameObject)Instantiate(Resources.Load("McLaren MP4"));
        }
        if (randominteger == 10)
        {
            mini = (GameObject)Instantiate(Resources.Load("Ape TukTuk"));
        }

            // Every spawn is placed at pos_car with zero rotation, facing world +Z.
            mini.transform.position = pos_car;
             mini.transform.eulerAngles = new Vector3(0, 0, 0);
        mini.GetComponent<MouseCarController>().target_2 = target_2;
        // Hides the dashboard child; the branch with randominteger 9 looks it up under a lowercase
        // name.
        if (randominteger != 9)
        {
            mini.transform.FindChild("DashBoard").gameObject.SetActive(false);    
        }
        else
        {
            mini.transform.FindChild("dashboard").gameObject.SetActive(false);
        }
        
        // Links the spawned car to this one. Its MouseCarController receives target as target_1,
        // target_2, and this transform as mini; the car is switched to the "mouse" controller with
        // zero velocity, and its crash, shift and ABS sound references are cleared.
        mini.GetComponent<Drivetrain>().light = mini;
        mini.GetComponent<MouseCarController>().target_1 = target;
        mini.GetComponent<CarDynamics>().SetController("mouse");
        mini.GetComponent<MouseCarController>().isComp = true;
        mini.GetComponent<MouseCarController>().mini = transform;
        mini.GetComponent<Drivetrain>().velo = 0f;
        mini.GetComponent<SoundController>().crashHighVolume = 0;
        mini.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
        mini.GetComponent<SoundController>().shiftTrigger = null;
        mini.GetComponent<SoundController>().ABSTrigger = null;
        mini.GetComponent<SoundController>().crashHiSpeed = null;
        mini.GetComponent<SoundController>().crashLowSpeed = null;
    }
    /// <summary>
    /// Engine clips copied onto each spawned car's SoundController.
    /// </summary>
    public AudioClip engineNoThrottle;
    public AudioClip engineThrottle;
    public Transform target_2;
    private for_trailer For_trailer;
    /// <summary>
    /// Name of the body child added by the last create_car call.
    /// </summary>
    private string name_of_new_body;
    /// <summary>
    /// The spawned car, kept between create_car calls so it is re-bodied rather than duplicated.
    /// </summary>
    private GameObject mini;
}
