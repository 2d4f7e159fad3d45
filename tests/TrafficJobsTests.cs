/*
 * Checks the traffic game's garage, settings and runs by playing them with touches, button presses
 * and clicks. Each test reads the result from the shown texts, the stored preferences,
 * ApplicationModel and the scene's objects. Runs are reached through StartRun, and the throttle is
 * held by keeping finger 0 down on throtle_button. Game time runs at 60 frames a second, so a
 * speed in km/h is the drivetrain's velo times 3.6.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The traffic game's jobs, one test each, played as the player plays them.</summary>
public class TrafficJobsTests : GameTest
{
    [Fact]
    public void Garage_shows_the_shown_car_driving_by_itself_with_money_top3_stats_and_play()
    {
        Start("traffic");
        float z = Car.transform.position.z;
        // Finger 0 is held at the screen centre (683, 365 of 1366 by 730) and the garage car must
        // still drive at least 30 m on its own in 300 frames.
        Do("down 0 683 365");
        Frames(300);
        Assert.Equal("camry(Clone)", Car.name);
        Assert.True(Car.transform.position.z > z + 30f);
        Assert.Subset(Shown().ToHashSet(), new HashSet<string> { "$ 0", "TOP 3:", "Horse Power", "Max Speed", "Steering", "Braking", "Play", "SETTINGS" });
    }

    [Fact]
    public void Next_cycles_the_twelve_cars_and_previous_wraps_to_the_last()
    {
        Start("traffic");
        var seen = new List<string>();
        for (int i = 0; i < 12; i++)
        {
            // Seventy frames let each change of car finish before the name is read.
            Do("press next", "frames 70");
            seen.Add(Game.car.name);
        }
        Assert.Equal(12, seen.Distinct().Count());
        // Twelve presses from the camry must show twelve different cars and end back on the camry,
        // so one press of previous from there wraps round to G.
        Assert.Equal("camry(Clone)", seen.Last());
        Do("press previous", "frames 70");
        Assert.Equal("G(Clone)", Game.car.name);
        Assert.Contains("25000$", Shown());
    }

    [Fact]
    public void Buying_takes_the_price_and_unlocks_the_car()
    {
        Start("traffic");
        PlayerPrefs.SetInt("money", 5000);
        // Two presses of next lead to the car priced 3000$; with 5000 stored, buying it leaves
        // 2000 and sets car6 to 1.
        Do("press next", "frames 70", "press next", "frames 70");
        Assert.Contains("3000$", Shown());
        Click("BUY");
        Assert.Contains("Do you want to buy this car for 3000$?", Shown());
        Click("YES");
        Assert.Equal(2000, PlayerPrefs.GetInt("money"));
        Assert.Equal(1, PlayerPrefs.GetInt("car6"));
        Assert.Contains("Play", Shown());
    }

    [Fact]
    public void Watching_for_car_4_never_unlocks_it()
    {
        Start("traffic");
        Do("press next", "frames 70");
        Assert.Contains("Watch & Get it free", Shown());
        Click("Watch");
        // The ad bridge never reports a finished video, so after ten seconds the screen still says
        // Loading... and car4 stays locked at 0.
        Frames(600);
        Assert.Contains("Loading...", Shown());
        Assert.DoesNotContain("Play", Shown());
        Assert.Equal(0, PlayerPrefs.GetInt("car4"));
    }

    [Fact]
    public void Colour_buttons_paint_a_bought_car()
    {
        Start("traffic");
        // Screen points of two colour buttons; the test expects the first to paint the car's
        // material blue and the second white.
        Click("493 55");
        Assert.Equal(Color.blue, Car.GetComponent<spcification>().car_mat.color);
        Click("568 55");
        Assert.Equal(Color.white, Car.GetComponent<spcification>().car_mat.color);
    }

    [Fact]
    public void Settings_are_stored_applied_and_read_back_at_the_next_start()
    {
        Start("traffic");
        Click("SETTINGS");
        // Three presses of Quality end on Very Low; the click at 683 262 sets a view distance of
        // 177.5 on the camera, which the label shows as 177.
        foreach (string button in new[] { "Quality", "Quality", "Quality", "Steering", "Acceleration", "Right-Hand Traffic", "683 262" }) Click(button);
        Assert.Subset(Shown().ToHashSet(), new HashSet<string> { "Quality: Very Low", "Steering: WHEEL", "Acceleration: AUTO", "Left-Hand Traffic", "View Distance: 177" });
        Click("OK");
        Assert.Contains("Play", Shown());
        Assert.Equal((1, 1, 1), (ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
        Assert.Equal(177.5f, Game.GetComponent<Camera>().farClipPlane);

        // A second start reads the same preferences file, so the three modes and every label must
        // come back unchanged.
        Start("traffic");
        Assert.Equal((1, 1, 1), (ApplicationModel.steering_mode, ApplicationModel.auto_acc, ApplicationModel.is_left_handed));
        Click("SETTINGS");
        Assert.Subset(Shown().ToHashSet(), new HashSet<string> { "Quality: Very Low", "Steering: WHEEL", "Acceleration: AUTO", "Left-Hand Traffic", "View Distance: 177" });
    }

    [Fact]
    public void Play_leads_through_traffic_mode_and_location_to_a_run()
    {
        Start("traffic");
        Click("Play");
        Assert.Contains("TRAFFIC MODE:", Shown());
        Click("BACK");
        Assert.Contains("Play", Shown());
        Click("Play");
        Click("Two Way");
        Assert.Contains("Location:", Shown());
        // BACK from the location screen returns to the traffic mode screen, which is why One Way
        // can be clicked next.
        Click("BACK");
        Click("One Way");
        Click("311 400");
        Frames(100);
        Assert.Contains("Loading...", Shown());
        Frames(300);
        Assert.Equal(1, ApplicationModel.level);
        Assert.True(ApplicationModel.isOneDirection);
        // A fresh run's HUD shows exactly these three texts, all at zero.
        Assert.Equal(new[] { "0.00km", "0km/h", "$ 0" }, Shown());
        Assert.True(GameObject.Find("GUIS"));
    }

    [Fact]
    public void Gas_brake_left_and_right_drive_the_car_and_it_straightens_by_itself()
    {
        Start("traffic");
        StartRun("One Way");
        // Four seconds of full throttle must pass 50 km/h.
        Do("down 0 throtle_button", "frames 240");
        Assert.True(Kmh > 50f);
        Do("down 1 left_gui", "frames 30", "up 1");
        Assert.True(Car.transform.position.x < -0.3f);
        Frames(120);
        float heading = Car.transform.eulerAngles.y;
        // After 120 more frames with no steering, the heading must be within one degree of 0, from
        // either side of the wrap at 360.
        Assert.True(heading < 1f || heading > 359f);
        float x = Car.transform.position.x;
        Do("down 1 right_gui", "frames 30", "up 1", "frames 60");
        Assert.True(Car.transform.position.x > x + 0.3f);
        float fast = Kmh;
        Do("up 0", "down 1 brake", "frames 60");
        Assert.True(Kmh < fast - 20f);
        // slow_down is expected to put the drivetrain in gear 1, and throttle afterwards must
        // still add more than 10 km/h in a second.
        Do("up 1", "down 1 slow_down", "frames 2", "up 1");
        Assert.Equal(1, Car.GetComponent<Drivetrain>().gear);
        float slow = Kmh;
        Do("down 0 throtle_button", "frames 60");
        Assert.True(Kmh > slow + 10f);
    }

    [Fact]
    public void Traffic_keeps_its_lanes_and_directions_and_parked_cars_return_to_the_ring()
    {
        Start("traffic");
        StartRun();
        Frames(300);
        GameObject[] bots = Traffic.cars.Where(c => c.activeSelf && c.GetComponent<MouseCarController>().isEnabled).ToArray();
        Assert.NotEmpty(bots);
        foreach (GameObject bot in bots)
        {
            float x = bot.transform.position.x, heading = bot.transform.eulerAngles.y;
            // The four lane centres: cars right of x = -2 must head 0 degrees and those to the
            // left 180, to within a degree.
            Assert.Contains(new[] { 3.75f, 0.19f, -3.64f, -7f }, lane => Mathf.Abs(lane - x) < 0.3f);
            Assert.Equal(x > -2f ? 0f : 180f, heading, 0);
        }
        // Within 1500 frames the first bot must be deactivated and then be found in free_cars.
        Assert.True(Until(() => !bots[0].activeSelf, 1500));
        Assert.Contains(bots[0], Traffic.free_cars);
    }

    [Fact]
    public void Horn_sounds_lights_the_car_and_moves_the_car_ahead_but_not_a_bus()
    {
        Start("traffic");
        StartRun();
        // Both cars sit 8 m ahead in the 0.19 lane with d2 as their marker; the horn must move the
        // civic into the 3.75 lane and leave the bus near 0.19.
        GameObject car = Place("civic", 0.19f, 8f, Traffic.d2);
        GameObject bus = Place("bus", 0.19f, 8f, Traffic.d2);
        Do("down 0 horn", "frames 5");
        Assert.True(Game.light_car.GetComponent<Light>().enabled);
        // The horn source counts as playing while it loops or until its clip's length has passed.
        Assert.True(Game.horn_sound_source.isPlaying);
        Do("up 0", "frames 240");
        Assert.False(Game.light_car.GetComponent<Light>().enabled);
        Assert.InRange(car.transform.position.x, 3.4f, 4.1f);
        Assert.InRange(bus.transform.position.x, 0f, 0.4f);
    }

    [Fact]
    public void Hud_shows_distance_speed_money_and_the_speed_bonus()
    {
        Start("traffic");
        StartRun();
        Do("down 0 throtle_button");
        // The +20% bonus is expected once the speed passes 105 km/h, checked for up to 900 frames.
        Assert.True(Until(() => Kmh > 105f, 900));
        string[] hud = Shown();
        Assert.Contains("+20%", hud);
        // Speed is shown as a whole number, cut and not rounded, and distance in km with two
        // decimals.
        Assert.Contains($"{(int)Game.absVelo}km/h", hud);
        Assert.Contains($"{Game.distance_covered / 1000:F2}km", hud);
        Assert.True(Game.score > 0f);
        Assert.Contains("$ " + (int)Game.score, hud);
    }

    [Fact]
    public void Crashing_into_traffic_ends_the_run_pays_the_score_and_replay_starts_again()
    {
        Start("traffic");
        StartRun();
        Do("down 0 throtle_button");
        // Holding the throttle must end in a crash within 3000 frames, 50 seconds.
        Assert.True(Until(() => ApplicationModel.show_result, 3000));
        string[] results = Shown();
        Assert.Subset(results.ToHashSet(), new HashSet<string> { "Distance Covered:", "Close Overtakes:", "Opposite line:", "Main Menu", "Replay", "Settings" });
        int score = (int)Game.score;
        Assert.True(score > 0);
        Assert.Contains("+$" + score, results);
        // The preferences start empty, so the paid score equals both the money and the best.
        Assert.Equal(score, PlayerPrefs.GetInt("money"));
        Assert.Equal(score, PlayerPrefs.GetInt("best"));
        Do("up 0");
        Click("Replay");
        Frames(200);
        Assert.False(ApplicationModel.isCrashed);
        // Replay must leave the crash behind and run time at full speed again.
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new[] { "0.00km", "0km/h", "$ 0" }, Shown());
    }

    [Fact]
    public void Pause_stops_the_run_until_resume_and_main_menu_returns_to_the_garage()
    {
        Start("traffic");
        StartRun();
        Do("down 0 throtle_button", "frames 120", "press pause", "frames 2");
        Assert.Subset(Shown().ToHashSet(), new HashSet<string> { "RESUME", "Replay", "Settings", "Main Menu" });
        float z = Car.transform.position.z;
        Frames(60);
        // While paused, the car must not move for a whole second.
        Assert.Equal(z, Car.transform.position.z);
        Click("RESUME");
        Frames(30);
        Assert.True(Car.transform.position.z > z + 2f);
        Do("press pause", "frames 2");
        Click("Main Menu");
        Assert.True(Until(() => Shown().Contains("Play"), 600));
        Assert.Equal(0, ApplicationModel.level);
        // Every entry of allParts must still test true after returning to the garage.
        Assert.All(Game.allParts, part => Assert.True(part));
    }

    [Fact]
    public void A_submitted_best_is_listed_and_shown_in_the_garage_top_3()
    {
        Start("traffic");
        StartRun();
        Do("down 0 throtle_button");
        Until(() => ApplicationModel.show_result, 3000);
        int best = PlayerPrefs.GetInt("best");
        Click("Submit Best");
        Assert.Contains("Name:", Shown());
        // The typed name reaches the dialog two frames later.
        Do("type Ann", "frames 2");
        Click("Submit");
        string[] board = Shown();
        // The board lists Top:, then rank, name and score; it is kept in the process, so the same
        // entry reaches the garage's TOP 3 after the scene changes.
        Assert.Equal(new[] { "Top:", "1", "Ann", best.ToString() }, board.SkipWhile(t => t != "Top:").Take(4));
        Click("Back");
        Click("Main Menu");
        Frames(300);
        Assert.Equal(new[] { "TOP 3:", "1", "Ann", best.ToString() }, Shown().SkipWhile(t => t != "TOP 3:").Take(4));
        Assert.Equal("Ann", PlayerPrefs.GetString("name"));
    }

    [Fact]
    public void Crossing_the_next_part_trigger_moves_the_oldest_road_part_ahead()
    {
        Start("traffic");
        StartRun(location: "1072 400");
        // The second location picture starts with this road part at z = -500; once the car passes
        // z = 10, the part and the trigger must both be at 500.
        Assert.Equal(-500f, Game.parts2[0].transform.position.z);
        Do("down 0 throtle_button");
        Assert.True(Until(() => Car.transform.position.z > 10f, 1500));
        Assert.Equal(500f, Game.parts2[0].transform.position.z);
        Assert.Equal(500f, Game.triger.transform.position.z);
    }

    [Fact]
    public void Trains_run_and_restart_and_scenery_hides_during_a_run()
    {
        Start("traffic");
        GameObject train = GameObject.Find("train"), desert_train = GameObject.Find("desert_train");
        float z = train.transform.position.z;
        Frames(60);
        // Thirty metres in one second, to one decimal place.
        Assert.Equal(z + 30f, train.transform.position.z, 1);
        bool train_back = false, desert_train_back = false;
        // Each flag latches once its train has been back below -390, and the single & keeps both
        // flags updating every frame, so the two trains may restart in different frames.
        Assert.True(Until(() => (train_back |= train.transform.position.z < -390f) & (desert_train_back |= desert_train.transform.position.z < -390f), 1500));
        Assert.True(GameObject.Find("billboard_row"));
        StartRun();
        // The billboard row is shown in the garage but must be gone once the run starts.
        Assert.False(GameObject.Find("billboard_row"));
    }
}
