/*
 * Draws the game's immediate-mode GUI panels (money counter, settings, pause menu, run results and
 * leaderboard submission) and keeps the player's settings in step with PlayerPrefs and the static
 * ApplicationModel. Start loads the saved settings, applies the quality level and road shaders,
 * and copies the values into ApplicationModel. After that, OnGUI runs every GUI event and reads
 * ApplicationModel flags plus submit_result to choose which panels to draw. Buttons switch panels
 * by flipping those same flags, so a click in one event changes what the next event draws. All
 * positions and font sizes are scaled from a 1366x730 reference layout. The shared GUIStyle
 * objects are changed in place, so every drawing step sets colour and size just before it draws.
 */
using UnityEngine;
using UnityEngine.UI;

public class show_settings : MonoBehaviour
{
    public Texture circle;
    public Texture circle2;
    public Texture circle_white_edge;
    public Texture rounded_circle;
    public Texture rect_whit_edge;
    public Texture rect_with_alpha;
    public Texture rect_whit_red_edge;
    /// <summary>
    /// Textures used as backgrounds, dividers and stat bars. They are assigned in the Inspector.
    /// </summary>
    public Texture bar;
    /// <summary>
    /// Reference length of a stat bar in show_bars. A full-scale stat fills width*2 reference
    /// pixels, the same as its background rectangle.
    /// </summary>
    public int width;
    /// <summary>
    /// Distance of the first stat bar from the bottom of the screen in show_bars, in reference
    /// pixels. Each further bar is 32 reference pixels lower.
    /// </summary>
    public int height;
    public int width2;
    public int height2;
    /// <summary>
    /// Extra shift to the left, in reference pixels, for the whole stat panel in show_bars.
    /// </summary>
    public int width3;
    public int height3;
    public int width4;
    public int height4;
    public Texture rectangle;
    public GUIStyle text_style;
    public GUIStyle text_field;
    public GUIStyle text_style2;
    public GUIStyle align_left;
    public GUIStyle align_right;
    public GUISkin style;
    /// <summary>
    /// Index passed to QualitySettings. It is kept in 0..3 by the settings button and persisted
    /// under "Quality". Values below 3 select the mobile road shader.
    /// </summary>
    public int quality_set_index = 0;
    /// <summary>
    /// Steering mode index, cycled 0..2 in settings. It is persisted under "Steering" and copied to
    /// ApplicationModel.steering_mode on OK.
    /// </summary>
    public int steering_set_index = 0;
    /// <summary>
    /// Acceleration mode index, 0 for manual and 1 for auto. It is persisted under "Acceleration"
    /// and copied to ApplicationModel.auto_acc on OK.
    /// </summary>
    public int acc_set_index = 0;
    /// <summary>
    /// Traffic side flag: 1 means left-hand traffic and any other value right-hand. It is persisted
    /// under "Left_traffic".
    /// </summary>
    public int isLeft_Handed = 0;
    private string quality_name;
    private string steering_type;
    private string acc_type;
    private string trffic_type;
    /// <summary>
    /// View distance. It is written straight to the camera's far clip plane every frame the
    /// settings panel is open, and it is saved as an int under "Range" only when OK is pressed.
    /// </summary>
    public float vSbarValue;
    /// <summary>
    /// When true, OnGUI draws the submission/leaderboard panel and hides the results panel.
    /// </summary>
    public bool submit_result = false;
    dreamloLeaderBoard LD;
    /// <summary>
    /// Guards the leaderboard upload so AddScore runs once per visit to the submission panel. It is
    /// reset to false by the "Submit Best" button.
    /// </summary>
    bool submitted;

    public Vector2 scrollPosition;

    /// <summary>
    /// Set by "Submit Best" when no stored name exists. While it is false, submision uploads the
    /// score straight away under playerName without showing the name form.
    /// </summary>
    bool no_name;
    public Material road_mat;
    public Material road_mat_desert;
    /// <summary>
    /// Loaded from the "name" key in Start and edited in the submission text field (at most 14
    /// characters). It is saved back only after a successful manual submit.
    /// </summary>
    private string playerName = string.Empty;
    private float yVelocity = 0.0F;
    private float x2;
    void Start()
    {
        // The leaderboard is fetched and its scores requested at startup, so the list may already
        // be ready when a panel first asks for it. Until it is, ToListHighToLow returns null, and
        // both list views check for that.
        LD = dreamloLeaderBoard.GetSceneDreamloLeaderboard();
        LD.LoadScores();
        // The default of -1 tells a missing key apart from a stored level 0. On first run the
        // level defaults to 1 and is saved.
        int quality = PlayerPrefs.GetInt("Quality", -1);
        playerName = PlayerPrefs.GetString("name");
        if (quality == -1)
        {
            PlayerPrefs.SetInt("Quality", 1);
            quality_set_index = 1;
        }
        else
        {
            quality_set_index = PlayerPrefs.GetInt("Quality");
        }
        // The second argument applies expensive changes, such as anti-aliasing, right away.
        QualitySettings.SetQualityLevel(quality_set_index, true);

        // Quality levels 0–2 use the lighter road shader and no lens flares, and level 3 uses
        // Standard. The same split is repeated when settings are confirmed.
        if (quality_set_index < 3)
        {
            set_mobile_mat();
        }
        else
        {
            set_standart_mat();
        }


        // GetInt returns 0 for a missing key, so 0 is treated as "not set yet". In that case only
        // the default of 100 is stored, and vSbarValue keeps the value the field already holds.
        int rang = PlayerPrefs.GetInt("Range");

        if (rang == 0)
        {
            PlayerPrefs.SetInt("Range", 100);
        }
        else
        {
            vSbarValue = PlayerPrefs.GetInt("Range");
        }

        // Money and best score are mirrored into ApplicationModel. show_money_overAll reads them
        // again from PlayerPrefs while it draws.
        ApplicationModel.money = PlayerPrefs.GetInt("money");

        ApplicationModel.best = PlayerPrefs.GetInt("best");

        int steering = PlayerPrefs.GetInt("Steering");

        // A stored 0 and a missing key look the same here. Either way the index is 0 and
        // ApplicationModel.steering_mode keeps its current value.
        if (steering == 0)
        {
            PlayerPrefs.SetInt("Steering", 0);
            steering_set_index = 0;
        }
        else
        {
            steering_set_index = PlayerPrefs.GetInt("Steering");
            ApplicationModel.steering_mode = steering_set_index;

        }


        int acc = PlayerPrefs.GetInt("Acceleration");

        // Same pattern as steering: 0 leaves ApplicationModel.auto_acc untouched, and any other
        // stored value is copied across.
        if (acc == 0)
        {
            PlayerPrefs.SetInt("Acceleration", 0);
            acc_set_index = 0;
        }
        else
        {
            acc_set_index = PlayerPrefs.GetInt("Acceleration");
            ApplicationModel.auto_acc = acc_set_index;

        }

        // This key is read unconditionally, so a missing key simply means right-hand traffic (0).
        isLeft_Handed = PlayerPrefs.GetInt("Left_traffic");
        ApplicationModel.is_left_handed = isLeft_Handed;

    }
    /// <summary>
    /// The checks are independent, so several panels can draw in the same event. The results panel
    /// is held back while settings are open or the submission panel is showing.
    /// </summary>
    void OnGUI()
    {


        // The money counter shows in the menu level (0) and on top of the results screen.
        if (ApplicationModel.level == 0 || (ApplicationModel.show_result))
        {
            show_money_overAll();
        }

        if (ApplicationModel.show_s)
        {
            show_setting();
        }
        if (ApplicationModel.show_pause_menu)
        {
            show_pause();
        }
        if (ApplicationModel.show_result && !ApplicationModel.show_s && !submit_result)
        {
            show_results();
        }

        if (submit_result)
        {
            submision();
        }
    }

    /// <summary>
    /// This method has two modes that depend on submitted. If it is false, the name form is drawn.
    /// If it is true, the score is uploaded and the leaderboard list is drawn. When a name is
    /// already known (no_name false), the first event uploads at once and skips the form.
    /// </summary>
    void submision()
    {
        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(540) / 2, Screen.height / 2 - scale_height(600) / 2, scale_widht(540), scale_height(600)), circle_white_edge);

        text_style.fontSize = scale_widht(50);
        text_style.normal.textColor = Color.white;


        // This branch runs in the first GUI event after "Submit Best" when a stored name exists.
        // It uploads the best score once and switches to the leaderboard view.
        if (!no_name && !submitted)
        {
            submitted = true;
            LD.AddScore(playerName, ApplicationModel.best);
        }
        if (!submitted)
        {
            GUI.Box(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(200), scale_widht(360), scale_height(40)), "Name:", text_style);
            GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(110), scale_widht(360), scale_height(4)), circle2);

            text_field.fontSize = scale_widht(50);
            text_field.normal.textColor = Color.white;

            // GUI.TextField returns the edited string every event, and the 14 limits the name
            // length.
            playerName = GUI.TextField(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(90), scale_widht(360), scale_height(50)), playerName, 14, text_field);
            GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(10), scale_widht(360), scale_height(4)), circle2);

            text_style.normal.textColor = Color.green;
            if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(50), Screen.height / 2 + scale_height(60), scale_widht(100), scale_height(120)), "Submit", text_style))
            {
                // An empty name is ignored and the form stays open. A non-empty name is uploaded,
                // marked submitted and saved for later runs.
                if (!playerName.Equals(string.Empty))
                {
                    LD.AddScore(playerName, ApplicationModel.best);
                    submitted = true;
                    PlayerPrefs.SetString("name", playerName);
                }
            }


            text_style.fontSize = scale_widht(28);
            text_style.normal.textColor = Color.red;
            if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(50), Screen.height / 2 + scale_height(130), scale_widht(100), scale_height(120)), "Back", text_style))
            {

                // Only submit_result is cleared here. show_result was set false on entry, so this
                // button does not set it back to true, unlike the leaderboard's Back button.
                submit_result = false;
            }
        }
        else
        {

            // The list is null until the leaderboard has finished loading, and "Loading..." is
            // shown in place of rows until then.
            var LD_highLow = LD.ToListHighToLow();

            GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(170), scale_widht(360), scale_height(4)), circle2);
            if (LD_highLow == null)
            {
                GUI.Box(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(240), scale_widht(360), scale_height(40)), "Loading...", text_style);
            }

            else
            {





                GUI.Box(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(240), scale_widht(360), scale_height(40)), "Top:", text_style);
                align_left.normal.textColor = Color.white;
                align_right.normal.textColor = Color.white;
                text_style.normal.textColor = Color.white;
                align_right.fontSize = scale_widht(28);
                align_left.fontSize = scale_widht(28);
                int count = 50;

                int i = 0;
                // The view rect and the 2000-high content rect are both given in scaled reference
                // coordinates. The list rows are drawn inside the scroll view, and the rows
                // themselves use absolute screen-centre offsets.
                scrollPosition = GUI.BeginScrollView(new Rect(scale_widht(522), scale_height(201), scale_widht(345), scale_height(316)), scrollPosition, new Rect(scale_widht(513), scale_height(241), scale_widht(324), scale_height(2000)));

                // Rows are numbered from 1 and spaced 35 reference pixels apart. For example, row
                // i=3 sits at screen centre − scale_height(190) + scale_height(105). The loop
                // stops after 50 rows.
                foreach (var item in LD_highLow)
                {


                    i++;
                    text_style.fontSize = scale_widht(28);

                    align_left.normal.textColor = Color.yellow;
                    GUI.Box(new Rect(Screen.width / 2 - scale_widht(173), Screen.height / 2 - scale_height(190) + scale_height(i * 35), scale_widht(200), scale_height(120)), (i) + string.Empty, align_left);
                    align_left.normal.textColor = Color.white;
                    // Plus signs in stored names are shown as spaces.
                    var original = item.playerName.Replace("+", " ");
                    GUI.Box(new Rect(Screen.width / 2 - scale_widht(145), Screen.height / 2 - scale_height(190) + scale_height(i * 35), scale_widht(200), scale_height(120)), original, align_left);
                    // The rank and name are left-aligned and the score is right-aligned in
                    // overlapping 200-wide boxes, which puts them in one row.
                    GUI.Box(new Rect(Screen.width / 2 - scale_widht(43), Screen.height / 2 - scale_height(190) + scale_height(i * 35), scale_widht(200), scale_height(120)), item.score + string.Empty, align_right);

                    if (i >= count) break;

                }

                GUI.EndScrollView();

            }
            GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 + scale_height(160), scale_widht(360), scale_height(4)), circle2);

            text_style.fontSize = scale_widht(40);

            text_style.normal.textColor = Color.green;
            if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(50), Screen.height / 2 + scale_height(160), scale_widht(100), scale_height(120)), "Back", text_style))
            {

                // Returns to the results panel. OnGUI draws it again on the next event, now that
                // submit_result is false.
                ApplicationModel.show_result = true;
                submit_result = false;
            }
        }

    }

    /// <summary>
    /// Draws a compact top-left box with at most three leaderboard entries. If the list has not
    /// loaded, only the "TOP 3:" heading appears.
    /// </summary>
    public void show_top3()
    {

        GUI.Box(new Rect(scale_widht(5), scale_height(5), scale_widht(240), scale_height(160)), string.Empty);

        GUI.Box(new Rect(scale_widht(5), scale_height(5), scale_widht(240), scale_height(160)), string.Empty);


        align_left.normal.textColor = Color.white;
        text_style.fontSize = scale_widht(22);

        text_style.normal.textColor = Color.white;


        var LD_highLow = LD.ToListHighToLow();
        int count = 3;
        GUI.Box(new Rect(scale_widht(100), scale_height(18), scale_widht(40), scale_height(10)), "TOP 3:", text_style);
        int i = 0;
        if (LD_highLow != null)
        {
            foreach (var item in LD_highLow)
            {
                i++;
                align_left.normal.textColor = Color.white;
                align_right.normal.textColor = Color.white;
                text_style.normal.textColor = Color.white;
                align_right.fontSize = scale_widht(22);
                align_left.fontSize = scale_widht(22);

                var original = item.playerName.Replace("+", " ");
                text_style.fontSize = scale_widht(22);
                align_left.normal.textColor = Color.yellow;
                // Uses (i - 1) so the first row starts at reference y 40, and later rows follow
                // every 35. For example, the third row is at 40 + 70 = 110.
                GUI.Box(new Rect(scale_widht(15), scale_height(40) + scale_height((i - 1) * 35), scale_widht(200), scale_height(30)), (i) + string.Empty, align_left);
                align_left.normal.textColor = Color.white;
                GUI.Box(new Rect(scale_widht(30), scale_height(40) + scale_height((i - 1) * 35), scale_widht(200), scale_height(30)), original, align_left);
                GUI.Box(new Rect(scale_widht(30), scale_height(40) + scale_height((i - 1) * 35), scale_widht(200), scale_height(30)), item.score + string.Empty, align_right);
                if (i >= count) break;
            }
        }

    }

    /// <summary>
    /// Shows the stats of the finished run, read from the game_controller on the same GameObject,
    /// plus buttons for replay, score submission, main menu and settings.
    /// </summary>
    void show_results()
    {


        // The distance is converted by ×0.001 and shown with two decimals. For example, 2345
        // becomes "2.35km".
        float km = GetComponent<game_controller>().distance_covered * 0.001f;

        int score = (int)GetComponent<game_controller>().score;
        int overtake = (int)GetComponent<game_controller>().close_overtake;


        // In one-direction mode the opposite-lane figure does not apply, and a dash is shown
        // instead.
        string oppo = "-";


        if (!ApplicationModel.isOneDirection)
        {
            oppo = (int)GetComponent<game_controller>().distance_opposite_line_overall + string.Empty;
        }

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(540) / 2, Screen.height / 2 - scale_height(600) / 2, scale_widht(540), scale_height(600)), circle_white_edge);

        text_style.fontSize = scale_widht(47);
        text_style.normal.textColor = Color.green;
        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(90), Screen.height / 2 - scale_height(250), scale_widht(180), scale_height(80)), rect_whit_edge);
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(270), scale_widht(200), scale_height(120)), "Replay", text_style))
        {
            score = 0;
            GetComponent<game_controller>().loading_index = 2;
            ApplicationModel.replay = true;
            ApplicationModel.show_result = false;
        }
        align_left.normal.textColor = Color.white;
        align_right.normal.textColor = Color.white;
        text_style.normal.textColor = Color.white;
        align_right.fontSize = scale_widht(28);
        align_left.fontSize = scale_widht(28);
        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(360) / 2, Screen.height / 2 - scale_height(130), scale_widht(360), scale_height(4)), circle2);
        text_style.fontSize = scale_widht(28);
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(174), Screen.height / 2 - scale_height(140), scale_widht(200), scale_height(120)), "Distance Covered:", align_left);
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(10), Screen.height / 2 - scale_height(140), scale_widht(200), scale_height(120)), string.Empty + km.ToString("f2") + "km", align_right);

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(174), Screen.height / 2 - scale_height(80), scale_widht(200), scale_height(120)), "Close Overtakes:", align_left);
        align_right.normal.textColor = Color.green;
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(10), Screen.height / 2 - scale_height(80), scale_widht(200), scale_height(120)), "$" + overtake, align_right);
        align_right.normal.textColor = Color.white;
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(174), Screen.height / 2 - scale_height(20), scale_widht(200), scale_height(120)), "Opposite line:", align_left);
        align_right.normal.textColor = Color.green;
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(10), Screen.height / 2 - scale_height(20), scale_widht(200), scale_height(120)), "$" + oppo, align_right);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(380) / 2, Screen.height / 2 + scale_height(70), scale_widht(380), scale_height(4)), circle2);

        align_right.normal.textColor = Color.green;


        GUI.Box(new Rect(Screen.width / 2 - scale_widht(10), Screen.height / 2 + scale_height(40), scale_widht(200), scale_height(120)), "+$" + score, align_right);
        text_style.normal.textColor = Color.yellow;
        text_style.fontSize = scale_widht(32);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(110), Screen.height / 2 + scale_height(130), scale_widht(220), scale_height(120)), rect_whit_edge);


        // This button hands over to the submission panel. It records whether a name is known,
        // clears submitted so one upload can happen, and hides the results. OnGUI then draws
        // submision from the next event on.
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(110), Screen.height / 2 + scale_height(130), scale_widht(220), scale_height(120)), "Submit Best:\n" + ApplicationModel.best, text_style))
        {

            if (playerName.Equals(string.Empty))
            {
                no_name = true;



            }

            else
            {
                no_name = false;

            }
            submit_result = true;
            submitted = false;
            ApplicationModel.show_result = false;

        }//cicle_end;



        Color color = Color.white;
        Debug.Log(x2 + " " + color.b);
        text_style.fontSize = scale_widht(35);
        text_style.normal.textColor = Color.white;

        GUI.DrawTexture(new Rect(scale_widht(110), Screen.height - scale_height(135), scale_widht(200), scale_height(80)), rect_whit_edge);
        if (GUI.Button(new Rect(scale_widht(110), Screen.height - scale_height(135), scale_widht(200), scale_height(80)), "Main Menu", text_style))
        {
            // Resets the time scale to normal before leaving.
            Time.timeScale = 1;
            score = 0;
            GetComponent<game_controller>().input_button("open_menu");
            ApplicationModel.show_result = false;

            GetComponent<game_controller>().loading_index = 2;

        }//cicle_end;

        text_style.normal.textColor = Color.green;
        GUI.DrawTexture(new Rect(scale_widht(110), Screen.height - scale_height(240), scale_widht(200), scale_height(80)), rect_whit_edge);
        if (GUI.Button(new Rect(scale_widht(110), Screen.height - scale_height(240), scale_widht(200), scale_height(80)), "Replay", text_style))
        {
            score = 0;
            GetComponent<game_controller>().loading_index = 2;
            ApplicationModel.replay = true;
            ApplicationModel.show_result = false;
        }//cicle_end;

        text_style.normal.textColor = Color.white;
        GUI.DrawTexture(new Rect(Screen.width - scale_widht(240), Screen.height - scale_height(135), scale_widht(170), scale_height(80)), rect_whit_edge);
        // Opens settings. OnGUI then stops drawing the results panel until OK sets show_result
        // again.
        if (GUI.Button(new Rect(Screen.width - scale_widht(240), Screen.height - scale_height(135), scale_widht(170), scale_height(80)), "Settings", text_style))
        {
            ApplicationModel.show_s = true;

        }//cicle_end;

    }

    /// <summary>
    /// Changes made here are kept in this component's fields and applied only when OK is pressed.
    /// The exceptions are the view distance, which is pushed to the camera every event, and the
    /// brake-rect flag, which is set on click.
    /// </summary>
    void show_setting()
    {

        // All rows are pushed 20 reference pixels down, because the negative value is subtracted
        // from each y.
        int difference = -scale_height(20);

        text_style.fontSize = scale_widht(30);


        text_style.normal.textColor = Color.white;
        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(500) / 2, Screen.height / 2 - scale_height(600) / 2, scale_widht(500), scale_height(600)), circle);

        if (quality_set_index == 0)
        {
            quality_name = " Very Low";
        }
        if (quality_set_index == 1)
        {
            quality_name = "Low";
        }
        if (quality_set_index == 2)
        {
            quality_name = "Normal";
        }
        // Anything from 3 upward is labelled High. The button cycles 0→1→2→3→0, so a stored value
        // above 3 returns to 0 on the next click.
        if (quality_set_index >= 3)
        {
            quality_name = "High";
        }
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(300) - difference, scale_widht(200), scale_height(120)), "Quality: " + quality_name, text_style))
        {
            quality_set_index++;
            if (quality_set_index >= 4) quality_set_index = 0;

        }  //circle end


        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(310) / 2, Screen.height / 2 - scale_height(205) - difference, scale_widht(310), scale_height(4)), circle2);

        // The skin's horizontal scrollbar style is used for the view-distance slider.
        GUIStyle hslider = style.horizontalScrollbar;
        GUI.Box(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(230) - difference, scale_widht(200), scale_height(120)), "View Distance: " + (int)vSbarValue, text_style);
        // The value is returned each event from the scrollbar, whose left and right values are 135
        // and 220 with a thumb size of 15.
        vSbarValue = GUI.HorizontalScrollbar(new Rect(Screen.width / 2 - scale_widht(120), Screen.height / 2 - scale_height(135) - difference, scale_widht(240), scale_height(30)), vSbarValue, 15, 135, 220, hslider);
        GetComponent<Camera>().farClipPlane = vSbarValue;

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(450) / 2, Screen.height / 2 - scale_height(100) - difference, scale_widht(450), scale_height(4)), circle2);



        if (steering_set_index == 0)
        {
            steering_type = " TOUCH";
        }
        if (steering_set_index == 1)
        {
            steering_type = "WHEEL";
        }
        if (steering_set_index == 2)
        {
            steering_type = "TILT";
        }
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(120) - difference, scale_widht(200), scale_height(120)), "Steering: " + steering_type, text_style))
        {
            steering_set_index++;
            // The index cycles 0→1→2→0, matching the three labels above.
            if (steering_set_index == 3) steering_set_index = 0;

        }//cicle_end;

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(470) / 2, Screen.height / 2 - scale_height(20) - difference, scale_widht(470), scale_height(4)), circle2);


        if (acc_set_index == 0)
        {
            acc_type = "MANUAL";
        }
        if (acc_set_index == 1)
        {
            acc_type = "AUTO";
        }
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(35) - difference, scale_widht(200), scale_height(120)), "Acceleration: " + acc_type, text_style))
        {
            // The value toggles between 0 and 1. ApplicationModel.show_rect_for_brake is updated
            // right away, on the click rather than on OK, and is true only for AUTO.
            acc_set_index++;
            if (acc_set_index == 2)
            {
                acc_set_index = 0;
            }
            if (acc_set_index == 1)
            {
                ApplicationModel.show_rect_for_brake = true;
            }
            else
            {
                ApplicationModel.show_rect_for_brake = false;
            }

        }//cicle_end;

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(480) / 2, Screen.height / 2 + scale_height(70) - difference, scale_widht(480), scale_height(4)), circle2);

        if (isLeft_Handed == 1)
        {
            trffic_type = "Left-Hand Traffic";
        }
        else
        {
            trffic_type = "Right-Hand Traffic";
        }
        // The traffic side is locked during level 1. The button turns grey and clicks are ignored,
        // and the colour stays grey until it is set to green for OK.
        if (ApplicationModel.level == 1)
        {
            text_style.normal.textColor = Color.gray;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 + scale_height(50) - difference, scale_widht(200), scale_height(120)), trffic_type, text_style))
        {

            if (ApplicationModel.level != 1)
            {
                if (isLeft_Handed == 0)
                {
                    isLeft_Handed = 1;
                }
                else
                {
                    isLeft_Handed = 0;
                }
            }
        }//cicle_end;


        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(400) / 2, Screen.height / 2 + scale_height(150) - difference, scale_widht(400), scale_height(4)), circle2);

        text_style.normal.textColor = Color.green;
        text_style.fontSize = scale_widht(36);
        // OK applies the quality level, persists all five settings, swaps the road shaders and
        // copies the indices into ApplicationModel.
        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 + scale_height(160) - difference, scale_widht(200), scale_height(120)), "OK", text_style))
        {

            QualitySettings.SetQualityLevel(quality_set_index, true);
            PlayerPrefs.SetInt("Quality", quality_set_index);
            PlayerPrefs.SetInt("Range", (int)vSbarValue);
            PlayerPrefs.SetInt("Steering", steering_set_index);
            PlayerPrefs.SetInt("Left_traffic", isLeft_Handed);
            PlayerPrefs.SetInt("Acceleration", acc_set_index);
            if (quality_set_index < 3)
            {
                set_mobile_mat();
            }
            else
            {
                set_standart_mat();
            }

            ApplicationModel.steering_mode = steering_set_index;
            ApplicationModel.auto_acc = acc_set_index;
            ApplicationModel.is_left_handed = isLeft_Handed;

            if (ApplicationModel.level == 0)
            {
                ApplicationModel.show_s = false;
            }
            // In level 1 the panel returns to where it came from: the pause menu if the car has
            // not crashed, otherwise the results panel.
            if (ApplicationModel.level == 1)
            {
                ApplicationModel.show_s = false;
                if (!ApplicationModel.isCrashed)
                {
                    ApplicationModel.show_pause_menu = true;
                }
                else
                {
                    ApplicationModel.show_result = true;
                }
            }
        }
        //cicle_end;
    }

    /// <summary>
    /// Swaps both road materials to the Standard shader, found by name at runtime, and turns on
    /// lens flares on this object.
    /// </summary>
    private void set_standart_mat()
    {
        road_mat.shader = Shader.Find("Standard");
        road_mat_desert.shader = Shader.Find("Standard");
        GetComponent<FlareLayer>().enabled = true;

    }
    /// <summary>
    /// Used for quality levels below 3. It swaps both road materials to the lighter emissive shader
    /// and turns lens flares off.
    /// </summary>
    private void set_mobile_mat()
    {

        road_mat_desert.shader = Shader.Find("Car/LightsEmmissive");
        road_mat.shader = Shader.Find("Car/LightsEmmissive");

        GetComponent<FlareLayer>().enabled = false;
    }

    /// <summary>
    /// Pause panel. Each button either hands control to game_controller or switches panel flags for
    /// the next GUI event.
    /// </summary>
    void show_pause()
    {
        text_style.fontSize = scale_widht(44);

        text_style.normal.textColor = Color.green;
        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(470) / 2, Screen.height / 2 - scale_height(600) / 2, scale_widht(470), scale_height(600)), circle);

        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(250), scale_widht(200), scale_height(120)), "RESUME", text_style))
        {
            GetComponent<game_controller>().input_button("continiue");
            ApplicationModel.show_pause_menu = false;
        }//cicle_end;

        text_style.normal.textColor = Color.white;

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(420) / 2, Screen.height / 2 - scale_height(130), scale_widht(420), scale_height(4)), circle2);

        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(140), scale_widht(200), scale_height(120)), "Replay", text_style))
        {

            ApplicationModel.replay = true;
            ApplicationModel.show_pause_menu = false;

        }//cicle_end;

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(460) / 2, Screen.height / 2 - scale_height(30), scale_widht(460), scale_height(4)), circle2);

        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 - scale_height(35), scale_widht(200), scale_height(120)), "Settings", text_style))
        {
            // Opens settings and hides the pause menu. Settings' OK brings the pause menu back
            // while the car has not crashed.
            ApplicationModel.show_s = true;
            ApplicationModel.show_pause_menu = false;

        }//cicle_end;


        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(450) / 2, Screen.height / 2 + scale_height(70), scale_widht(450), scale_height(4)), circle2);

        if (GUI.Button(new Rect(Screen.width / 2 - scale_widht(100), Screen.height / 2 + scale_height(70), scale_widht(200), scale_height(120)), "Main Menu", text_style))
        {
            // Before loading starts, the fade overlay is cleared and fading is re-enabled, and
            // time is set back to normal.
            GetComponent<game_controller>().fading.color = Color.clear;
            GetComponent<game_controller>().stop_fading = false;

            Time.timeScale = 1;
            GetComponent<game_controller>().loading_index = 4;

        }//cicle_end;
        text_style.normal.textColor = Color.green;
        text_style.fontSize = scale_widht(32);
    }

    /// <summary>
    /// Skipped while game_controller.loading_index is 1. Otherwise money and best are re-read from
    /// PlayerPrefs on every call, so values saved elsewhere show up straight away.
    /// </summary>
    void show_money_overAll()
    {
        if (GetComponent<game_controller>().loading_index != 1)
        {

            ApplicationModel.money = PlayerPrefs.GetInt("money");
            text_style.normal.textColor = Color.green;
            text_style.fontSize = scale_widht(30);
            ApplicationModel.best = PlayerPrefs.GetInt("best");
            GUI.Box(new Rect(Screen.width - scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), string.Empty);
            GUI.Box(new Rect(Screen.width - scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), string.Empty);
            GUI.Box(new Rect(Screen.width - scale_widht(145), scale_height(5), scale_widht(140), scale_height(60)), "$ " + ApplicationModel.money, text_style);

        }
    }

    /// <summary>
    /// Draws four stat bars for ApplicationModel.car. Each stat is mapped to a length out of width
    /// before doubling, so a full-scale stat fills the width*2 background. The fourth bar is
    /// labelled "Braking" and shows the front axle's forward grip.
    /// </summary>
    public void show_bars()
    {

        GameObject car = ApplicationModel.car;

        int max_power = (int)car.GetComponent<Drivetrain>().maxPower;
        int speed = car.GetComponent<spcification>().max_speed - 40;
        int steering = car.GetComponent<spcification>().steering;
        float grip = car.GetComponent<Axles>().frontAxle.forwardGripFactor - 0.6f;

        // The multiplication comes before the integer division to keep precision. For example,
        // with width 100: maxPower 500 gives 50 (a 100-px bar on a 200-px background), and
        // max_speed 175 gives (135×100)/270 = 50.
        int maxpower = max_power * width / 1000;
        int maxSpeed = speed * width / 270;
        int steeringInt = steering * width / 100;
        // Grip above 0.6 is scaled to 0..width over a span of 0.5. For example, a factor of 1.1
        // gives grip 0.5, and with width 100 that is (int)50/5 = 10, so the bar is 20 of 200.
        int grip_int = (int)(grip * width) / 5;


        GUI.Box(new Rect(Screen.width / 2 - scale_widht(280 + width3), Screen.height - scale_height(height + 10), scale_widht(width * 2 + 180), scale_height(135)), string.Empty);

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(280 + width3), Screen.height - scale_height(height + 10), scale_widht(width * 2 + 180), scale_height(135)), string.Empty);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height), scale_widht(width * 2), scale_height(20)), rectangle);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height), scale_widht(maxpower * 2), scale_height(20)), bar);
        text_style.fontSize = scale_widht(23);
        text_style.normal.textColor = Color.yellow;

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(width + 90 + width3), Screen.height - scale_height(height), scale_widht(70), scale_height(20)), "Horse Power", text_style);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 32), scale_widht(width * 2), scale_height(20)), rectangle);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 32), scale_widht(maxSpeed * 2), scale_height(20)), bar);
        text_style.fontSize = scale_widht(23);
        text_style.normal.textColor = Color.yellow;

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(width + 90 + width3), Screen.height - scale_height(height - 32), scale_widht(70), scale_height(20)), "Max Speed", text_style);


        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 64), scale_widht(width * 2), scale_height(20)), rectangle);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 64), scale_widht(steeringInt * 2), scale_height(20)), bar);
        text_style.fontSize = scale_widht(23);
        text_style.normal.textColor = Color.yellow;

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(width + 90 + width3), Screen.height - scale_height(height - 64), scale_widht(70), scale_height(20)), "Steering", text_style);


        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 96), scale_widht(width * 2), scale_height(20)), rectangle);

        GUI.DrawTexture(new Rect(Screen.width / 2 - scale_widht(width - 30 + width3), Screen.height - scale_height(height - 96), scale_widht(grip_int * 2), scale_height(20)), bar);
        text_style.fontSize = scale_widht(23);
        text_style.normal.textColor = Color.yellow;

        GUI.Box(new Rect(Screen.width / 2 - scale_widht(width + 90 + width3), Screen.height - scale_height(height - 96), scale_widht(70), scale_height(20)), "Braking", text_style);


    }


    /// <summary>
    /// Scales an x or width value from the 1366-wide reference layout with integer maths,
    /// multiplying first. For example, on a 1920-wide screen 540 becomes 1036800/1366 = 759.
    /// </summary>
    int scale_widht(int input)
    {
        return Screen.width * input / 1366;
    }
    /// <summary>
    /// Same as scale_widht, but against a 730-high reference. For example, on a 1080-high screen
    /// 600 becomes 648000/730 = 887, truncated.
    /// </summary>
    int scale_height(int input)
    {
        return Screen.height * input / 730;
    }
}
