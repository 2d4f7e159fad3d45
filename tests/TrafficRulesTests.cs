/*
 * xUnit tests that drive the traffic game through frame stepping and scripted touch, key and tilt
 * input from GameTest, then check game fields, PlayerPrefs and the text on screen. Each test
 * starts the game again with Start("traffic"). Settings are clicked before StartRun so that they
 * apply to the run. Waits go through Until with a frame limit, and its result is asserted where a
 * timeout would make the test meaningless. The state is read from static game holders such as
 * Game, Traffic and ApplicationModel, so the order of steps in a test matters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the traffic game's jobs rest on.</summary>
public class TrafficRulesTests : GameTest
{
    /// <summary>Money earned per metre over the next 20 frames, and whether the HUD shows the bonus.</summary>
    static (float rate, string[] hud) Earning()
    {
        // Snapshots are taken so that money earned earlier in the run does not count toward the
        // measured rate.
        float score = Game.score, distance = Game.distance_covered;
        Frames(20);
        // The rate is the score gained divided by the metres driven in the window. For example, 3
        // points over 30 m gives 0.1.
        return ((Game.score - score) / (Game.distance_covered - distance), Shown());
    }

    [Fact]
    public void Score_pays_nothing_below_60_kmh_then_more_per_metre_in_each_speed_tier()
    {
        Start("traffic");
        StartRun();
        Shoulder();
        Do("down 0 throtle_button");
        // Above 45 km/h and still short of 60, the score must still be exactly zero.
        Until(() => Kmh > 45f, 900);
        Assert.Equal(0f, Game.score);
        Until(() => Kmh > 65f, 900);
        var (rate, hud) = Earning();
        // This sample is taken just past 65 km/h and is compared to three decimals.
        Assert.Equal(0.1f, rate, 3);
        // No bonus percentage may appear on screen in the lowest paying tier.
        Assert.DoesNotContain(hud, t => t.EndsWith("%"));
        Until(() => Kmh > 105f, 900);
        (rate, hud) = Earning();
        // Just past 105 km/h the rate triples and the +20% label appears.
        Assert.Equal(0.3f, rate, 3);
        Assert.Contains("+20%", hud);
        Until(() => Kmh > 155f, 900);
        (rate, hud) = Earning();
        // Just past 155 km/h the rate is five times the first tier, shown as +40%.
        Assert.Equal(0.5f, rate, 3);
        Assert.Contains("+40%", hud);
    }

    [Fact]
    public void Opposite_line_counts_on_the_oncoming_side_which_the_traffic_side_decides()
    {
        Start("traffic");
        StartRun();
        // The car drives its starting lane for 120 frames, which must not count as the opposite
        // line.
        Do("down 0 throtle_button", "frames 120");
        Assert.DoesNotContain("Opposite Line:", Shown());
        // Moving to x = -3.64 puts the car on the oncoming side under the default traffic side.
        Sideways(-3.64f);
        Frames(60);
        Assert.True(Game.distance_opposite_line > 0f);
        Assert.Contains("Opposite Line:", Shown());
        // The label shows the distance on the opposite line, truncated to whole dollars.
        Assert.Contains("$" + (int)Game.distance_opposite_line, Shown());
        Sideways(0f);
        Frames(2);
        // The label disappears within two frames of leaving the lane, but the overall total keeps
        // what was earned.
        Assert.DoesNotContain("Opposite Line:", Shown());
        Assert.True(Game.distance_opposite_line_overall > 0f);

        // With right-hand traffic, the same starting lane is already the oncoming side, so no
        // sideways move is needed.
        Start("traffic");
        Click("SETTINGS");
        Click("Right-Hand Traffic");
        Click("OK");
        StartRun();
        Do("down 0 throtle_button", "frames 120");
        Assert.Contains("Opposite Line:", Shown());
    }

    [Fact]
    public void A_close_overtake_pays_20_once_per_car_passed()
    {
        Start("traffic");
        StartRun();
        Shoulder();
        Do("down 0 throtle_button");
        Until(() => Kmh > 110f, 900);
        // Two other cars touching far off in another lane do not count as the player's car touching.
        Place("", -3.64f, 200f, Traffic.d3);
        Place("", -3.64f, 201f, Traffic.d3);
        // A parked car 30 m ahead in the adjacent lane; Until succeeds once it is 10 m behind the
        // player.
        GameObject passed = Place("", 3.2f, 30f, Traffic.d1, still: true);
        Assert.True(Until(() => passed.transform.position.z < Car.transform.position.z - 10f, 120));
        // Exactly 20 is paid for one pass. The later total of 40 after a second parked car shows
        // each car pays once, not per frame.
        Assert.Equal(20f, Game.close_overtake);
        Place("", 3.2f, 30f, Traffic.d1, still: true);
        Frames(120);
        Assert.Equal(40f, Game.close_overtake);
    }

    [Fact]
    public void Spawning_skips_the_players_car_reuses_parked_cars_and_adds_cars_with_distance()
    {
        Start("traffic");
        StartRun();
        // The first active car that is under AI control is the one tracked through despawn and
        // reuse.
        GameObject first = Traffic.cars.First(c => c.activeSelf && c.GetComponent<MouseCarController>().isEnabled);
        // The player's own slot in the free pool is recorded so that it can be checked after cars
        // are recycled.
        int player_slot = Array.IndexOf(Traffic.free_cars, Car);
        bool player_in_traffic = false;
        Func<bool> back_in_traffic = () =>
        {
            // This uses |= so that any single frame in which the player's car was AI controlled
            // fails the test.
            player_in_traffic |= Car.GetComponent<MouseCarController>().isEnabled;
            return first.activeSelf && first.GetComponent<MouseCarController>().isEnabled;
        };
        // The tracked car has to go inactive first and later become active and AI driven again,
        // which shows it was reused.
        Assert.True(Until(() => !first.activeSelf, 1500));
        Assert.True(Until(back_in_traffic, 6000));
        Assert.False(player_in_traffic);
        Assert.Same(Car, Traffic.free_cars[player_slot]);

        int cars = Traffic.number_of_road_car;
        // A jump of 1500 m adds one road car, and a further 2000 m adds two more. The count grows
        // with distance, not per frame.
        Car.transform.position += new Vector3(0f, 0f, 1500f);
        Frames(1);
        Assert.Equal(cars + 1, Traffic.number_of_road_car);
        Car.transform.position += new Vector3(0f, 0f, 2000f);
        Frames(1);
        Assert.Equal(cars + 3, Traffic.number_of_road_car);
    }

    [Fact]
    public void A_slow_bump_does_not_end_the_run_but_a_hard_hit_does()
    {
        Start("traffic");
        StartRun();
        // A parked car 6 m ahead leaves too little room to build speed, so the hit stays under 8
        // velo.
        Place("", 0f, 6f, Traffic.d2, still: true);
        Do("down 0 throtle_button", "frames 60");
        Assert.True(Game.car.GetComponent<Drivetrain>().velo < 8f);
        // After the slow bump the start delay flag is set and the run is not marked crashed.
        Assert.True(game_controller.start_time_to_delay);
        Assert.False(ApplicationModel.isCrashed);
        Frames(60);
        // Placing a car 40 m ahead gives room to pass 10 velo before impact, and that impact must
        // end the run within 300 frames.
        Place("", 0f, 40f, Traffic.d2, still: true);
        Assert.True(Until(() => ApplicationModel.isCrashed, 300));
        Assert.True(Game.car.GetComponent<Drivetrain>().velo > 10f);
    }

    [Fact]
    public void Leaving_the_road_ends_the_run()
    {
        Start("traffic");
        StartRun();
        // x = 9.5 is off the road, and within 100 frames the result screen must show the distance.
        Sideways(9.5f);
        Frames(100);
        Assert.True(ApplicationModel.show_result);
        Assert.Contains("Distance Covered:", Shown());
    }

    [Fact]
    public void The_speed_limiter_holds_the_car_at_its_top_speed()
    {
        Start("traffic");
        Frames(1500);
        // After 1500 frames the speed must lie between 170 and 181 km/h.
        Assert.InRange(Kmh, 170f, 181f);
    }

    [Fact]
    public void The_steering_wheel_turns_with_the_finger_up_to_270_degrees_and_returns_when_let_go()
    {
        Start("traffic");
        Click("SETTINGS");
        Click("Steering");
        Click("OK");
        StartRun();
        Do("down 0 throtle_button", "frames 120");
        var mobile = Car.GetComponent<MobileCarController>();
        // Six touch points about 100 px around (280, 260), each 60 degrees apart.
        string[] circle = { "351 331", "380 260", "351 189", "209 189", "180 260", "209 331" };
        Do("down 1 " + circle[0], "frames 2");
        // The loop makes 17 moves of 60 degrees, 1020 degrees in all, so the wheel only stops at
        // -270 if it is capped.
        foreach (string point in circle.Skip(1).Concat(circle).Concat(circle)) Do("move 1 " + point, "frames 2");
        Assert.Equal(-270f, mobile.steeringWheelsteerAngle);
        float x = Car.transform.position.x;
        Frames(10);
        // While the wheel is held at -270, the car drifts toward positive x.
        Assert.True(Car.transform.position.x > x);
        Do("up 1", "frames 120");
        // The wheel returns to 0 within 120 frames of the finger lifting.
        Assert.Equal(0f, mobile.steeringWheelsteerAngle);
    }

    /// <summary>How far the car turns (degrees, right positive) in the half second after the phone is tilted.</summary>
    static float Turn(string tilt)
    {
        Do(tilt, "frames 1");
        float heading = Car.transform.eulerAngles.y;
        Frames(30);
        // The change in heading is wrapped into the range -180 to 180. For example, going from 355
        // to 4 gives (4 - 355 + 540) % 360 - 180 = 9.
        return (Car.transform.eulerAngles.y - heading + 540f) % 360f - 180f;
    }

    [Fact]
    public void Tilt_steers_with_uneven_caps_and_a_dead_zone()
    {
        Start("traffic");
        Click("SETTINGS");
        Click("Steering");
        Click("Steering");
        Click("OK");
        StartRun("One Way");
        Do("down 0 throtle_button", "frames 120");
        // Equal tilts to each side give different turns, 9 and -13.5 degrees.
        Assert.Equal(9f, Turn("tilt 0.9"), 1);
        Assert.Equal(-13.5f, Turn("tilt -0.9"), 1);
        // A small tilt of 0.02 held for 240 frames must leave the heading within 1 degree of 0.
        // The check covers both sides of the 360 wrap.
        Do("tilt 0.02", "frames 240");
        float heading = Car.transform.eulerAngles.y;
        Assert.True(heading < 1f || heading > 359f);
    }

    [Fact]
    public void Auto_acceleration_drives_by_itself_and_tap_to_brake_goes_once_braked()
    {
        Start("traffic");
        Click("SETTINGS");
        Click("Acceleration");
        Click("OK");
        StartRun("One Way");
        Frames(120);
        // No throttle command is given, yet the car passes 20 km/h and shows the brake prompt.
        Assert.True(Kmh > 20f);
        Assert.Contains("TAP TO BRAKE", Shown());
        float fast = Kmh;
        // Touch 0 at (683, 100) for 30 frames both hides the prompt and cuts more than 5 km/h.
        Do("down 0 683 100", "frames 30");
        Assert.DoesNotContain("TAP TO BRAKE", Shown());
        Assert.True(Kmh < fast - 5f);
    }

    [Fact]
    public void Buying_with_too_little_money_or_saying_no_changes_nothing()
    {
        Start("traffic");
        // The two presses of next move the selection forward, so that BUY applies to a locked car
        // while the player has no money.
        Do("press next", "frames 70", "press next", "frames 70");
        Click("BUY");
        Assert.Contains("Insuffiecent Money", Shown());
        Click("OK");
        Assert.Contains("BUY", Shown());
        PlayerPrefs.SetInt("money", 5000);
        Click("BUY");
        Click("NO");
        Assert.Contains("BUY", Shown());
        // Declining the purchase at 5000 money keeps both the balance and car6 unchanged.
        Assert.Equal(5000, PlayerPrefs.GetInt("money"));
        Assert.Equal(0, PlayerPrefs.GetInt("car6"));
    }

    [Fact]
    public void An_empty_name_is_refused_and_a_saved_name_is_used_at_once()
    {
        Start("traffic");
        StartRun();
        Sideways(9.5f);
        Until(() => ApplicationModel.show_result, 300);
        Click("Submit Best");
        // Submitting with no name typed stays on the name prompt and shows no Top list.
        Click("Submit");
        Assert.Contains("Name:", Shown());
        Assert.DoesNotContain("Top:", Shown());
        Do("type Bob", "frames 2");
        Click("Submit");
        Assert.Contains("Bob", Shown());

        // In a second game, Submit Best goes straight to the Top list with the saved name.
        Start("traffic");
        StartRun();
        Sideways(9.5f);
        Until(() => ApplicationModel.show_result, 300);
        Click("Submit Best");
        Assert.Contains("Top:", Shown());
        Assert.Contains("Bob", Shown());
    }

    [Fact]
    public void The_traffic_side_cannot_change_during_a_run()
    {
        Start("traffic");
        StartRun();
        Do("press pause", "frames 2");
        Click("Settings");
        Click("Right-Hand Traffic");
        Assert.Contains("Right-Hand Traffic", Shown());
        Click("OK");
        // The setting stays 0 even though it was clicked during the pause, and the pause menu
        // returns.
        Assert.Equal(0, ApplicationModel.is_left_handed);
        Assert.Contains("RESUME", Shown());
    }

    [Fact]
    public void The_desert_uses_its_own_road_parts()
    {
        Start("traffic");
        // The run starts with the location chosen at screen point 694, 400.
        StartRun(location: "694 400");
        // Unity's bool test on each part is false, so no general road parts exist in this
        // location.
        Assert.All(Game.allParts, part => Assert.False(part));
        Shoulder();
        Do("down 0 throtle_button");
        Assert.True(Until(() => Car.transform.position.z > 510f, 2400));
        // Once the car passes z = 510, the first part of the parts3 set sits at z = 1000.
        Assert.Equal(1000f, Game.parts3[0].transform.position.z);
    }
}
