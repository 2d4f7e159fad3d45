using UnityEngine;

/// <summary>
/// The game state shared by every script: the garage or the run, the player's settings, the chosen
/// car, and the flags that the menus, the run and the parking levels pass to each other.
/// </summary>
public static class ApplicationModel
{
	// 0 in the garage, 1 during a run.
	public static int level;
	// 0 touch buttons, 1 steering wheel, 2 tilt.
	public static int steering_mode;
	public static int auto_acc;
	public static int is_left_handed;
	// 0 highway, 1 city, 3 desert.
	public static int part_mode;
	public static int best;
	public static int money;
	public static int choosed_Car_number;
	// How far behind and ahead of the player the two destroyers stand. Oncoming lane markers sit 40
	// behind the player, so the back one must be nearer; traffic spawns 150 to 190 ahead.
	public static int distance_to_destroy_back = 30;
	public static int distance_to_destroy_forward = 250;
	public static GameObject car;
	public static GameObject choosed_car;
	public static bool isCrashed;
	public static bool horn;
	public static bool is_colliding;
	public static bool loading;
	public static bool replay;
	public static bool open_menu;
	public static bool show_result;
	public static bool show_s;
	public static bool show_pause_menu;
	public static bool show_rect_for_brake;
	public static bool isOneDirection;
	public static bool is_updated_part;
	public static bool load;
	public static bool menu_3;
	public static bool isInit;
	public static bool create_new_car;
	public static bool third_cam;
}
