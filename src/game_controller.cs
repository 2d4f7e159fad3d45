/*
 * Runs a Unity driving game from one MonoBehaviour: a car-selection menu with a shop, a
 * traffic-mode and location picker, gameplay scoring, and a crash result screen. Update calls
 * Update_positions every frame. It then calls On_playing while ApplicationModel.level is 1, or
 * Next_prev_car and not_playing otherwise. LateUpdate moves a road segment forward whenever the
 * static next_part flag is set. OnGUI runs the loading_index fade state machine and draws the HUD
 * and menus. State is shared through ApplicationModel statics, and the segment layout depends on
 * Start recording positions before inicialize or open_main_menu destroys and reloads segments.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class game_controller : MonoBehaviour 
{	
	public AudioClip horn_sound_clip;
	public AudioClip overtake_sound_clip;
	public AudioSource horn_sound_source;
	public AudioSource overtake_sound;
	
	public Transform prefab;
	/// <summary>
	/// Recorded layouts for each segment pool, filled in Start with each segment's x and y and a z
	/// of (index - 1) * 500, so index 0 sits at -500, index 1 at 0 and index 2 at 500; replay,
	/// inicialize and open_main_menu put segments back on these spots.
	/// </summary>
	public Vector3[] part_positions1, part_positions2, part_positions3, All_part_positions;
	/// <summary>
	/// Starting position of the segment trigger, put back whenever a run or the menu resets the
	/// road.
	/// </summary>
	public Vector3 triger_initicial_pos;
	public Vector3 car_initicial_pos;
	public float distance_road;
	public Vector3 inicial_position_car;
	private AudioSource engineThrottleSource;
	public GameObject car, destroyer, destroyer2, toFollow;
	/// <summary>
	/// Straight-line distance from inicial_position_car, recomputed every frame in
	/// Update_positions; speed score, opposite-lane payouts and the kilometre readout all work from
	/// differences of this value.
	/// </summary>
	public float distance_covered;
	public bool loading;

	public GUITexture fading;
	/// <summary>
	/// i counts placed segments: update_position puts the next one at z = i * 500 + z_offset and
	/// increments it, and every reset sets it back to 1.
	/// </summary>
	private int i, random;
	private int[] randoms;
	private int i3;
	/// <summary>
	/// Index of the next pooled segment to move forward; starts at 2 and wraps in update_position.
	/// </summary>
	private int curretn_part;

	public GameObject[] parts1, parts2, parts3, allParts;
	public GameObject triger, part;
	public float for_triger;
	public GameObject GUIS, next_prev, start_button, pause_button, menu_button, result_button, horn_button;
	public bool next_car, prev_car, start_timer_change_camera;
	public float timer_value;
	public bool update_target;
	Vector3 temp0;
	public int current_car_number;
	/// <summary>
	/// Static so it can be raised from outside this component; update_position handles it on the
	/// next LateUpdate and clears it, moving exactly one segment per raise.
	/// </summary>
	public static bool next_part;

	public GUITexture gas;
	public GUITexture brake;
	public GUITexture left, right, horn_texture;

	public Texture rect_white_round_edge;
	public Texture circle, circle_white_edge;
	public Texture one_way_texture, two_way_texture;
	public Texture circle2, buy_texture;
	public Texture rect, rectamge_color_edge, rect_menu_rounded, circle_color_edge, circle_to_paint;
	public Texture highway_mode,city_mode,desert_mode;

	public GUIStyle loading_style;
	public bool loading2;
	public Texture2D steeringWheelTexture;
	public GameObject previ_car;
	Vector3 position_disabled_Car;
	public GameObject	left_gui;
	public GameObject	right_gui;
	public bool inicilized;

	/// <summary>
	/// Run score in money units; it grows with distance at speed, and the result screen adds the
	/// opposite-lane and close-overtake bonuses before banking it.
	/// </summary>
	public float score;
	public Skidmarks skidmarks;
	private Skidmarks skidclone;

	public GameObject throtle_button;
	public float delay;
	/// <summary>
	/// distance_covered1 is the distance at which speed scoring last paid, so each frame pays only
	/// for the new stretch; distance_covered2 is the distance where the current opposite-lane
	/// stretch began.
	/// </summary>
	public float distance_covered1,distance_covered2;
	private	BoxCollider m_Collider;
	bool open_menu;
	bool pause_game;
	float time_flashing;
	public GameObject light_car;
	public static bool start_time_to_delay;
	public GameObject colider;
	public float x_size;
	/// <summary>
	/// Per-side latches for close overtakes, so one pass scores once until both probes on that side
	/// come clear.
	/// </summary>
	bool isTouching;
	bool isTouching2;
	public float close_overtake;
	public GameObject text_3d;
	public float absVelo;
	public float score1,score2,score3,score4;
	public float speed5_score;
	public int speed_level;
	/// <summary>
	/// True while the car is out of the opposite lane, so the first frame back in it records
	/// distance_covered2.
	/// </summary>
	bool update_speed_type;
	float temp_covered_distance;
	/// <summary>
	/// Screen state read by OnGUI: 0 idle, 1 fade to black and build a run, 2 fade back in, 3 crash
	/// result, 4 fade to the menu, 5 traffic-mode dialog, 6 location dialog.
	/// </summary>
	public int loading_index;
	int prev_speed;
	/// <summary>
	/// Car position with a shifted z, written by Update_positions; On_playing reads only its x,
	/// which equals the car's x, to place the overtake number.
	/// </summary>
	Vector3 temp;
	public GameObject[] car_to_show_number;

	public GameObject text_3d_2,text_3d_speed_identity;

	public AudioClip engineThrottle;
	public AudioClip engineNoThrottle;
	public AudioClip crashLowSpeed;
	public AudioClip crashHiSpeed;
	bool preBuy;
	/// <summary>
	/// Total z shift applied to the road by menu car swaps, minus 50 per swap, so segments placed
	/// later line up with the shifted road; inicialize resets it to 0.
	/// </summary>
	float z_offset;
	traffic_car traffic;
	public Texture [] textures_diff_color;
	public bool stop_fading ;
	float time_for_fade;
	public bool isIniticialized;
	/// <summary>
	/// Guards the result payout so money and best score are written once per crash; inicialize and
	/// the replay request set it again.
	/// </summary>
	bool update_result ;
	public int offset_horizantal;
	public AudioSource throtle, no_throtle;
	public GameObject horn_parent;
	public int variable_height;
	public int current_speed_level;
	public float distance_opposite_line;
	public bool is_in_opposite, is_in_opposite_prev;
	public float distance_opposite_line_overall;
	/// <summary>
	/// Value of distance_covered at the last close overtake; the floating number climbs with the
	/// distance since then and hides after 15.
	/// </summary>
	float overtake_number_position;
	public GUITexture slow_down;
	bool not_enough_money ;
	/// <summary>
	/// Counts runs since the last interstitial request: the result screen requests one at 2 or more
	/// and resets it to 0, replay adds 1 and open_main_menu sets it to 1.
	/// </summary>
	int app_show_counter;
	private bool watch ;
	public int temp_x;
	public int temp_y;
	public bool isLookingCar;
	public GameObject sun;
	public Skidmarks prev_skidka;
	/// <summary>
	/// Pixel sizes computed once in Start by scale_height and scale_widht, so they keep the values
	/// for the screen size at that moment.
	/// </summary>
	private int h15;
	private int h50;
	private int h110;
	private int h25;
	private int h90;
	private int h40;
	private int h170;
	private int h230;
	private int h235;
	private int h275;
	private int h120;
	private int h330;
	private int h345;
	private int h400;
	private int w32;
	private int w130;
	private int w140;
	private int w28;
	private int w60;
	private int w24;
	public GUITexture slow_butt;
	/// <summary>
	/// Seconds the car has spent slow and outside the safe x range; past 3 it is moved back onto a
	/// lane.
	/// </summary>
	public float time_out;

	/// <summary>
	/// Caches scaled GUI sizes, records every pool's layout, hooks controls into traffic_car, and
	/// places the first menu car with its engine, horn and overtake sounds.
	/// </summary>
	void  Start () 
	{
		h15 = scale_height (15);
		h50 = scale_height (50);
		h110 = scale_height (110);
		h25 = scale_height (25);
		h90 = scale_height (90);
		h40 = scale_height (40);
		h170 = scale_height (170);
		h230 = scale_height (230);
		h235 = scale_height (235);
		h275 = scale_height (275);
		h120 = scale_height (120);
		h330 = scale_height (330);
		h345 = scale_height (345);
		h400 = scale_height (400);
		w32 = scale_widht (32);
		w130 = scale_widht (130);
		w140 = scale_widht (140);
		w28 = scale_widht (28);
		w60 = scale_widht (60);
		w24 = scale_widht (24);
		// Unity ignores targetFrameRate while vSyncCount is above 0, so vsync is turned off for
		// the 60 cap to apply.
		Application.targetFrameRate = 60;
		QualitySettings.vSyncCount = 0;
		app_show_counter = 2;
		part = allParts [0];
		inicilized = false;
		current_car_number = 0;
		car = car_to_show_number [current_car_number];
		ApplicationModel.isCrashed = false;
		triger_initicial_pos = triger.transform.position;

		// jj starts at -1, so array index jj + 1 gets z = jj * 500: with seven segments the z
		// values run -500, 0, 500 up to 2500. Only the arrays are filled; no segment is moved
		// here.
		All_part_positions = new Vector3[allParts.Length];
		int jj = -1;
		foreach (GameObject p in allParts) 
		{
			Vector3 position = p.transform.position;
			position.z = jj * 500;
			All_part_positions [jj + 1] = position;
			jj++;
		}
			
		part_positions1 = new Vector3[parts1.Length];
		jj = -1;
		foreach (GameObject p1 in parts1) 
		{
			Vector3 position = p1.transform.position;
			position.z = jj * 500;
			part_positions1 [jj + 1] = position;
			jj++;
		}
			
		part_positions2 = new Vector3[parts2.Length];
		jj = -1;
		foreach (GameObject p2 in parts2) 
		{
			Vector3 position = p2.transform.position;
			position.z = jj * 500;
			part_positions2 [jj + 1] = position;
			jj++;
		}
			
		part_positions3 = new Vector3[parts3.Length];
		jj = -1;
		foreach (GameObject p3 in parts3) 
		{
			Vector3 position = p3.transform.position;
			position.z = jj * 500;
			part_positions3 [jj + 1] = position;
			jj++;
		}
		// The desert segments are destroyed after their positions are saved; inicialize loads new
		// copies from Resources when part mode 3 is picked. parts3 needs at least three entries
		// for these calls.
		Destroy (parts3[0]);
		Destroy (parts3[1]);
		Destroy (parts3[2]);

		// traffic_car takes the on-screen control textures through static fields, so every
		// traffic_car instance shares the same ones.
		traffic_car.gas = gas;
		traffic_car.brake = brake;
		traffic_car.toFollow = toFollow;
		traffic_car.left = left;
		traffic_car.right = right;
		traffic_car.horn_texture = horn_texture;

		car.transform.position = new Vector3 (0, 0.99f, -200f);
		car_initicial_pos = car.transform.position;
		car.transform.eulerAngles = Vector3.zero;
		engineThrottle = car.GetComponent<spcification> ().engineThrottle;
		AudioClip engineNoThrottle = car.GetComponent<spcification> ().no_engineThrottle;
		// Engine loops start at volume 0 inside CreateAudioSource; Next_prev_car raises them while
		// the menu is shown.
		throtle = CreateAudioSource (engineThrottle, true, true, new Vector3 (0, 0, 0));
		no_throtle = CreateAudioSource (engineNoThrottle, true, true, new Vector3 (0, 0, 0));
		ApplicationModel.car = car;
		// Horn and overtake sources are created stopped, and CreateAudioSource moves them under
		// horn_parent because their clips match.
		horn_sound_source = CreateAudioSource (horn_sound_clip, false, false, new Vector3 (0, 0, 0));
		overtake_sound = CreateAudioSource (overtake_sound_clip, false, false, new Vector3 (0, 0, 0));
		overtake_sound.volume = 0.9f;
		inicial_position_car = car.transform.position;
		// temp0 keeps allParts[0]'s x and y; update_position overwrites only its z when placing
		// segments.
		temp0 = allParts [0].transform.position;
		// Recycling starts with pool index 2, and i = 1 places it at z = 500 + z_offset, the same
		// slot the recorded layout gives index 2.
		curretn_part = 2;
		i = 1;
		car_to_show_number [current_car_number].transform.GetComponent<CarDynamics>().SetController("mobile");



	}
	/// <summary>
	/// Awake runs before any Start, so traffic is set before inicialize and show_main_menu use it.
	/// </summary>
	void Awake () 
	{
		traffic = GetComponent <traffic_car>();
	}
	
	/// <summary>
	/// Runs after every Update, so a next_part flag set earlier in the frame is handled in the same
	/// frame. The ApplicationModel.loading path builds a run at most once, since inicilized is
	/// cleared only in Start.
	/// </summary>
	void LateUpdate () 
	{					
		update_position();
		if (ApplicationModel.loading && !inicilized) 
		{
			inicialize ();
			un_mute ();
			inicilized = true;
		}

	}
	/// <summary>
	/// Restarts a run in place after a crash: scores and distance trackers go to zero, the current
	/// mode's pooled segments return to their recorded spots, car and trigger go back to the start,
	/// menus, time scale and sound are restored and traffic_car replays.
	/// </summary>
	void replay()
	{
		app_show_counter++;
		appodeal_show.hide_banner = true;
		score = 0;
		distance_covered1 = 0;
		distance_covered = 0;
		distance_covered2 = 0;
		distance_opposite_line_overall = 0;
		close_overtake = 0;
		// Parks the floating overtake number far behind the start.
		Vector3 t = text_3d.transform.position;
		t.z = -1000;
		text_3d.transform.position = t;
		// This local i shadows the segment counter field, which is reset separately below through
		// this.i.
		int i = 0;
		if (ApplicationModel.part_mode == 0) 
		{
			foreach (GameObject p1 in parts1) 
			{
				p1.transform.position = part_positions1 [i];
				i++;
			}
		}
		if (ApplicationModel.part_mode == 1) 
		{
			foreach (GameObject p1 in parts2) 
			{
				p1.transform.position = part_positions2 [i];
				i++;
			}
		}
		if (ApplicationModel.part_mode == 3) 
		{
			foreach (GameObject p1 in parts3) 
			{
				p1.transform.position = part_positions3 [i];
				i++;
			}
		}

		car.transform.position = inicial_position_car;
		triger.transform.position = triger_initicial_pos;
		pause_button.GetComponent <CircularMenu>().ShowMenu (false);
		menu_button.GetComponent <CircularMenu>().HideMenu (false);
		result_button.GetComponent <CircularMenu>().HideMenu (false);
		car.GetComponent<Rigidbody>().velocity = Vector3.zero;
		car.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
		car.transform.eulerAngles = Vector3.zero;
		Time.timeScale = 1;
		un_mute ();
		// Segment recycling restarts from pool index 2 at z = 500 + z_offset, matching the
		// restored layout.
		curretn_part = 2;
		this.i = 1;
		GetComponent<traffic_car>().replay();
		ApplicationModel.isCrashed = false;
		car.GetComponent<Drivetrain> ().gear = 2;

	}
	/// <summary>
	/// Prepares a run for the selected car: resets scoring, switches the car from menu to player
	/// control, attaches the skidmark object, light and horn, places the chosen location's segments
	/// and destroys the others, then sets level 1. OnGUI calls it once the load fade reaches 0.6
	/// alpha, guarded by isIniticialized.
	/// </summary>
	void inicialize () 
	{
		update_result = true;
		update_speed_type = false;

		distance_opposite_line_overall = 0;
		distance_opposite_line = 0;
		loading_style.fontSize = scale_widht (60);
		GUI.Box(new Rect(0,0,Screen.width,Screen.height), "Loading...",loading_style);

		car = car_to_show_number [current_car_number];

		Debug.Log ("inicialized");

		speed_level = -1;
		score = 0;
		close_overtake = 0;
		car.GetComponent<Drivetrain>().gear = 2;
		// Removes the component named controllerBotCar, if the car has one, so only the player's
		// controller drives it.
		Destroy (car.GetComponent ("controllerBotCar"));
		Car_setting ();
		if (car.GetComponent<SoundController> ()) 
		{
			car.GetComponent<SoundController> ().enable = true;
			car.GetComponent<SoundController> ().inicilize_sounds = true;
		}
		// Destroys the engine AudioSource children that CreateAudioSource named audio; horn and
		// overtake sources are renamed there, so they stay. Destroy is deferred to the end of the
		// frame, so iterating the children while destroying is not disturbed.
		foreach(Transform t in car.transform)
		{
			if (t.name == "audio") 
			{
				Destroy (t.gameObject);
			}
		}
		car.transform.GetComponent<MobileCarController> ().enabled = true;
		car.transform.GetComponent <CarDynamics>().SetController("mobile");
		car.GetComponent<MobileCarController>().throttleButton.texture = gas;
		car.GetComponent<MobileCarController>().brakeButton.texture = brake;
		car.GetComponent<MobileCarController>().gearDownButton.texture = slow_down;
		car.GetComponent<MobileCarController>().toFollow = toFollow;
		car.GetComponent<MobileCarController>().left.texture = left;
		car.GetComponent<MobileCarController>().right.texture = right;
		car.GetComponent <MobileCarController>().handbrakeButton.texture = horn_texture;
		car.GetComponent <MobileCarController>().smoothInput = false;
		car.GetComponent <MobileCarController>().steerAssistance = false;
		car.GetComponent <MobileCarController>().steeringWheelTexture = steeringWheelTexture;
		car.GetComponent <Drivetrain> ().automatic = true;
		// 1 + 0 * current_car_number is always 1, so both axles get the same grip factor for every
		// car.
		car.GetComponent <Axles>().frontAxle.sidewaysGripFactor = 1 + 0* current_car_number;
		car.GetComponent <Axles>().rearAxle.sidewaysGripFactor = 1 + 0* current_car_number;
		car.GetComponent <Drivetrain>().autoReverse = false;
		// The skidmark object is instantiated on the first run and reused by later runs, because
		// prev_skidka keeps it.
		if (!prev_skidka) 
		{
			prev_skidka = Instantiate(skidmarks, Vector3.zero, Quaternion.identity) as Skidmarks;
			skidclone = prev_skidka;
		}
		car.transform.GetComponent<CarDynamics>().skidmarks = skidclone;
		ApplicationModel.choosed_car = car;
		ApplicationModel.choosed_Car_number = current_car_number;
		// The light is parented to the car and placed near its front: with a collider 4.4 long,
		// its local z is 2.2 - 1.2 = 1.0.
		light_car.transform.parent = car.transform;
		GameObject colider = car.transform.FindChild ("Collider").gameObject;
		float z_collider = colider.GetComponent<Collider>().bounds.size.z;
		x_size = colider.GetComponent<Collider>().bounds.size.x;
		light_car.transform.localPosition = new Vector3 (colider.transform.localPosition.x, 0.3f, z_collider / 2 - 1.2f);
		car.GetComponent<MobileCarController>().z_collider = z_collider;
		car.GetComponent<MobileCarController>().x_pos = x_size;

		engineThrottle = car.GetComponent<spcification> ().engineThrottle;
		AudioClip engineNoThrottle = car.GetComponent<spcification> ().no_engineThrottle;
		float y_pos = 0.73f;
		int car_num = car.GetComponent<spcification>().car_number;
		// Cars numbered 18 and 20 get a higher driver-view camera, 0.93 instead of 0.73.
		if (car_num == 18 || car_num == 20) 
		{
			y_pos = 0.93f;
		}
		// The driver camera sits at half the collider length minus 0.95 on local z, applied to
		// every child tagged Fixed_Camera_Driver_View.
		Vector3 vect = new Vector3 (0, y_pos, z_collider / 2 - 0.95f);
		Transform[] ts = car.gameObject.GetComponentsInChildren <Transform>();
		foreach (Transform t in ts) 
		{
			if (t.gameObject.tag == "Fixed_Camera_Driver_View") 
			{
				t.transform.localPosition = vect;
			}
		}
		throtle = CreateAudioSource (engineThrottle, true, true, new Vector3 (0, 0, 0));
		no_throtle = CreateAudioSource (engineNoThrottle, true, true, new Vector3 (0, 0, 0));
		// Android gets the mobile touch controller, any other platform the axis controller.
		if (Application.platform == RuntimePlatform.Android) 
		{
			car.transform.GetComponent<CarDynamics>().SetController("mobile");
		} 
		else 
		{
			car.transform.GetComponent<CarDynamics>().SetController("axis");
		}
		// The new engine sources stay as children of the car while the fields are cleared; as long
		// as they are null, Next_prev_car builds a fresh pair the next time it runs.
		no_throtle = null;
		throtle = null;
		ApplicationModel.car = car_to_show_number [current_car_number];
		int check_i = 0;

		// Places the chosen location's segments and destroys the allParts entries of the other
		// pool: open_main_menu maps allParts[0..1] to parts2 and allParts[2..] to parts1, so mode
		// 0 drops entries 0 and 1 and mode 1 drops entries 2 to 6. These indices need allParts to
		// have at least seven entries.
		if (ApplicationModel.part_mode == 0) 
		{
			foreach (GameObject p1 in parts1) 
			{
				p1.transform.position = part_positions1 [check_i];
				check_i++;
			}
			Destroy (allParts [0]);
			Destroy (allParts [1]);
		}
		if (ApplicationModel.part_mode == 1) 
		{
			foreach (GameObject p1 in parts2) 
			{
				p1.transform.position = part_positions2 [check_i];
				check_i++;
			}
			Destroy (allParts [2]);
			Destroy (allParts [3]);
			Destroy (allParts [4]);
			Destroy (allParts [5]);
			Destroy (allParts [6]);

		}
		if (ApplicationModel.part_mode == 3) 
		{

			// Desert segments are loaded fresh from Resources because Start and open_main_menu
			// destroy the scene copies; all seven allParts entries are dropped in this mode.
			parts3 [0] = (GameObject)Instantiate(Resources.Load("part8"));
			parts3 [1] = (GameObject)Instantiate(Resources.Load("part9"));
			parts3 [2] = (GameObject)Instantiate(Resources.Load("part10"));

			foreach (GameObject p1 in parts3) 
			{
				p1.transform.position = part_positions3 [check_i];
				check_i++;
			}

			Destroy (allParts [0]);
			Destroy (allParts [1]);
			Destroy (allParts [2]);
			Destroy (allParts [3]);
			Destroy (allParts [4]);
			Destroy (allParts [5]);
			Destroy (allParts [6]);
		}

		car.transform.position = inicial_position_car;
		triger.transform.position = triger_initicial_pos;
		z_offset = 0;
		curretn_part = 2;
		i = 1;
		start_timer_change_camera = false;
		car.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		ApplicationModel.show_result = false;
		isIniticialized = true;
		// Setting level 1 switches Update to On_playing and OnGUI to the driving HUD.
		ApplicationModel.level = 1;
		traffic.inicialize_first ();
		Resources.UnloadUnusedAssets ();
		horn_parent.transform.parent = car.transform;
		horn_parent.transform.localPosition = Vector3.zero;
	}
	/// <summary>
	/// Each frame the destroyers and sun follow the car first; then gameplay or menu logic runs,
	/// depending on ApplicationModel.level.
	/// </summary>
	void Update () 
	{
		Update_positions ();
		if (ApplicationModel.level == 1) 
		{
			On_playing ();
		}
		else 
		{
			Next_prev_car ();
			not_playing ();
		}
			
	}
	/// <summary>
	/// Runs the loading_index state machine and draws every IMGUI screen. Unity calls OnGUI once
	/// for each GUI event, so the Lerp fades below step more than once per rendered frame.
	/// </summary>
	void OnGUI()
	{
		
		fading.enabled = true;
		loading_style.normal.textColor = Color.yellow;
		if (loading_index != 0) 
		{
			if (loading_index == 1 && !stop_fading) 
			{
				// A Lerp with t = 0.3 * deltaTime closes a fixed fraction of the remaining gap per
				// call: at 60 calls a second t is about 0.005, so alpha goes from 0 to 0.6 in
				// roughly 180 calls, since 0.995 to that power is about 0.4.
				fading.color = Color.Lerp(fading.color, Color.black, 0.3f * Time.deltaTime);
				if (fading.color.a >= 0.2f) 
				{
					loading_style.fontSize = w60;
					GUI.Box(new Rect(0,0,Screen.width,Screen.height), "Loading...",loading_style);
				}
				// At 0.6 alpha the screen is mostly dark, so the run is built out of sight;
				// isIniticialized stops a second build and open_main_menu clears it.
				if (fading.color.a >= 0.6f && !isIniticialized) 
				{
					inicialize ();
				}
			}
			if (loading_index == 3 && !stop_fading) 
			{
				fading.color = Color.Lerp(fading.color, Color.black, 0.3f * Time.deltaTime);
			}
			if (loading_index == 4 && !stop_fading) 
			{
				fading.color = Color.Lerp(fading.color, Color.black, 0.3f * Time.deltaTime);
			}
			if (loading_index == 2) 
			{
				fading.color = Color.Lerp(fading.color, Color.clear, 0.8f * Time.deltaTime);
			}
			// The check at 0.6 comes first in the same call, so the run is built before or
			// together with this switch to state 2, which fades the screen back in.
			if (fading.color.a >= 0.65f && loading_index == 1)
			{
				stop_fading = true;
				loading_style.fontSize = scale_widht(60);
				GUI.Box(new Rect(0,0,Screen.width,Screen.height), "Loading...",loading_style);
				loading_index = 2;
			}
			// Once nearly clear, the overlay is hidden by state 0 and sound resumes.
			if (fading.color.a <= 0.08f && loading_index == 2)
			{
				loading_index = 0 ;
				fading.color = Color.clear;
				un_mute ();

			}

			// Crash result: at 0.35 alpha the result panel shows, audio is muted and time is
			// frozen; frozen time makes deltaTime 0, so the fade stays at this alpha.
			if (fading.color.a >= 0.35f && loading_index == 3) 
			{
				ApplicationModel.show_result = true;
				pause_button.GetComponent <CircularMenu>().HideMenu (true);
				mute ();
				if (update_result) 
				{
					// Bonuses are added before banking: 300 speed score, 45 opposite-lane and 40
					// close-overtake money add 385 to the stored money, and become the new best if
					// higher. update_result keeps this to one payout per crash.
					score = score + distance_opposite_line_overall + close_overtake;
					PlayerPrefs.SetInt ("money", (int)score + PlayerPrefs.GetInt ("money"));
					update_result = false;
					appodeal_show.show_banner = true;
					ApplicationModel.best = PlayerPrefs.GetInt ("best");
					if (ApplicationModel.best < score) { PlayerPrefs.SetInt ("best", (int)score); }
					// Interstitial requests are rationed by app_show_counter, which is reset to 0
					// on each request.
					if (app_show_counter >= 2) 
					{
						app_show_counter = 0;
						appodeal_show.show_appo = true;
					}

				}
				Time.timeScale = 0;
				stop_fading = true;
			}
			// Fade to menu: at 0.55 alpha the main menu is rebuilt behind the dark overlay, then
			// state 2 fades back in.
			if (fading.color.a >= 0.55f && loading_index == 4) 
			{
				ApplicationModel.show_pause_menu = false;
				input_button ("open_menu");
				stop_fading = true;
				loading_index = 2;
			}
			if ( loading_index == 5) 
			{
				choose_traffic_mode ();
			}
			if ( loading_index == 6) 
			{
				choose_location ();
			}

		}
		else 
		{
			// State 0 hides the overlay and re-arms stop_fading for the next transition.
			stop_fading = false;
			fading.enabled = false;
			time_for_fade = 0;
		}

		loading_style.fontSize = w32;

		// Driving HUD, drawn only during play when no result, settings or fade state is active.
		if (ApplicationModel.level == 1 && !loading && !ApplicationModel.show_result && !ApplicationModel.show_s && loading_index == 0)
		{
			// The brake hint stays until the player brakes at half strength or more; steering mode
			// 1 never shows it.
			if (ApplicationModel.show_rect_for_brake && !ApplicationModel.show_pause_menu && ApplicationModel.steering_mode != 1) 
			{
				loading_style.fontSize = w60;
				// Identical empty boxes are drawn on the same rectangle so their backgrounds stack
				// into a darker panel before the text box goes on top.
				GUI.Box (new Rect (Screen.width / 2 - Screen.width * 3 / 12, Screen.height - h275, Screen.width * 3 / 6, h275), string.Empty);
				GUI.Box (new Rect (Screen.width / 2 - Screen.width * 3 / 12, Screen.height - h275, Screen.width * 3 / 6, h275), string.Empty);
				GUI.Box (new Rect (Screen.width / 2 - Screen.width * 3 / 12, Screen.height - h275, Screen.width * 3 / 6, h275), "TAP TO BRAKE", loading_style);
				if (car.GetComponent <MobileCarController>().brake >= 0.5f) 
				{
					ApplicationModel.show_rect_for_brake = false;
				}
			}
			loading_style.fontSize = w32;
			int extra_offset = h15;
			// Metres to kilometres for the readout: 1234.5 shows as 1.23km.
			float temp_distance = distance_covered / 1000;
			GUI.Box (new Rect (Screen.width - w140, h110 + extra_offset, w130, h50), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h110 + extra_offset, w130, h50), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h110 + extra_offset, w130, h40), string.Empty +temp_distance.ToString ("F2") + "km", loading_style);
			loading_style.normal.textColor = Color.green;
			int extra_size_type = 0;
			int extra_offset_type = 0;
			// Speed levels 0 and 1 have no bonus line, so the panel is h50 tall and the
			// opposite-lane panel moves up by h25; higher levels get an h90 panel with room for
			// the bonus label. Level 0 shows the speed in red.
			if (current_speed_level == 0 || current_speed_level == 1) 
			{
				extra_size_type = h50;
				extra_offset_type = -h25;
				if (current_speed_level == 0) 
				{
					loading_style.normal.textColor = Color.red;
				}
			} 
			else 
			{
				extra_size_type = h90;

				if (current_speed_level != 0) 
				{
					loading_style.normal.textColor = Color.green;
				}
			}

			GUI.Box (new Rect (Screen.width - w140, h170 + extra_offset, w130, h50), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h170 + extra_offset, w130, h50), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h170 + extra_offset, w130, h40), string.Empty + (int)absVelo + "km/h", loading_style);
			loading_style.normal.textColor = Color.green;
			if (current_speed_level == 0) 
			{
				loading_style.normal.textColor = Color.white;
			}
			GUI.Box (new Rect (Screen.width - w140, h230 + extra_offset, w130, extra_size_type), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h230 + extra_offset, w130, extra_size_type), string.Empty);
			GUI.Box (new Rect (Screen.width - w140, h235 + extra_offset, w130, h40), " $ " + (int)score, loading_style);
			// Levels 2, 3 and 4 show a +20%, +40% or +60% label under the money; other levels show
			// none.
			string speed_colouring_score = string.Empty;
			if (current_speed_level == 2)
				speed_colouring_score = "20%";
			if (current_speed_level == 3)
				speed_colouring_score = "40%";
			if (current_speed_level == 4)
				speed_colouring_score = "60%";
			loading_style.normal.textColor = Color.yellow;
			if (current_speed_level == 2 || current_speed_level == 3 || current_speed_level == 4) 
			{
				GUI.Box (new Rect (Screen.width - w140, h275 + extra_offset, w130, h40), "+" + speed_colouring_score, loading_style);
			}
			// While in the opposite lane, the payout for the current stretch is shown truncated to
			// whole money.
			if (is_in_opposite) 
			{
				int temp_distoppost = (int)distance_opposite_line;
				GUI.Box (new Rect (Screen.width - w140, h330 + extra_offset_type + extra_offset, w130, h120), string.Empty);
				GUI.Box (new Rect (Screen.width - w140, h330 + extra_offset_type + extra_offset, w130, h120), string.Empty);
				loading_style.fontSize = w24;
				loading_style.normal.textColor = Color.yellow;
				GUI.Box (new Rect (Screen.width - w140, h345 + extra_offset_type + extra_offset, w130, h40), "Opposite \n Line:", loading_style);
				loading_style.fontSize = w28;
				loading_style.normal.textColor = Color.green;
				GUI.Box (new Rect (Screen.width - w140, h400 + extra_offset_type + extra_offset, w130, h40), "$" + temp_distoppost + string.Empty, loading_style);
			}
		}
		// Main menu: shop and colour controls, settings and play buttons, plus the show_settings
		// panels.
		if (ApplicationModel.level == 0 && car && !ApplicationModel.show_s && loading_index == 0) 
		{	
			show_main_menu ();
			ApplicationModel.car = car;
			GetComponent<show_settings>().show_top3();
			GetComponent<show_settings>().show_bars();
		}
	}

	/// <summary>
	/// Recomputes distance_covered, moves the sun with the car and keeps the two destroyers at
	/// fixed offsets: with distance_to_destroy_back 100 and distance_to_destroy_forward 300 they
	/// sit at z - 100 and z + 200, because the second offset is added to the already shifted value.
	/// </summary>
	void Update_positions()
	{
		if (car != null)
		{
			distance_covered = Vector3.Distance (car.transform.position, inicial_position_car);
			// The current car is made non-kinematic every frame, so physics always moves it.
			car.GetComponent <Rigidbody> ().isKinematic = false;
			sun.transform.position = new Vector3 (-8, 12, car.transform.position.z + 133 - 10);
		}
		temp = car.transform.position;
		temp.z = temp.z - ApplicationModel.distance_to_destroy_back;
		destroyer.transform.position = temp;
		temp.z = temp.z + ApplicationModel.distance_to_destroy_forward;
		destroyer2.transform.position = temp;
	}
	/// <summary>
	/// Menu housekeeping: hides the driving controls, shows the car arrows only when no purchase
	/// dialog, settings or fade is up, and one second after a car switch parks the previous car.
	/// </summary>
	void not_playing () 
	{
		GUIS.gameObject.SetActive (false);
		if (preBuy || ApplicationModel.show_s ) 
		{
			next_prev.GetComponent<CircularMenu> ().HideMenu (false);
		} 
		else 
		{if (loading_index == 0) 
			{
				next_prev.GetComponent<CircularMenu> ().ShowMenu (true);
			}
		}
		if (start_timer_change_camera) 
		{
			timer_value += Time.deltaTime;
			if (timer_value > 1) 
			{
				timer_value = 0;
				start_timer_change_camera = false;
				preBuy = false;
				if (car) 
				{
					disable_car ();
				}
			}
		}
	}
	/// <summary>
	/// Per-frame gameplay: lays out the touch controls for the current settings, works out speed
	/// and score, tracks the opposite lane, detects crashes and near passes, handles replay and
	/// horn, and recovers a stuck car.
	/// </summary>
	void On_playing()
	{
		Vector3 right_gui_pos = right_gui.transform.localPosition;
		Vector3 brake_pos = brake.transform.localPosition;
		Vector3 brake_scale = brake.transform.localScale;
		// With auto acceleration and any steering mode but 1, the brake becomes a large touch area
		// with alpha 0; otherwise it is a small button.
		if (ApplicationModel.auto_acc == 1 && ApplicationModel.steering_mode != 1) 
		{
			brake_scale.x = 0.6f;
			brake_scale.y = 1f;

			right_gui_pos.x = -4.63f;
			brake_pos.x = -5.01f;
			Color temo_color = Color.white;
			temo_color.a = 0;
			brake.color = temo_color;
		}
		else 
		{
			right_gui_pos.x = -5.21f;
			brake_scale.y = 0.18f;
			brake_pos.x = -4.8f;
			brake_scale.x = 0.08f;

		}
		brake.transform.localScale = brake_scale;
		right_gui.transform.localPosition = right_gui_pos;
		brake.transform.localPosition = brake_pos;
		if (ApplicationModel.show_pause_menu || ApplicationModel.show_s || ApplicationModel.show_result) 
		{
			GUIS.gameObject.SetActive (false);
		}
		else 
		{
			GUIS.gameObject.SetActive (true);


		}
		if (ApplicationModel.steering_mode != 0) 
		{
			left_gui.SetActive (false);
			right_gui.SetActive (false);
		}
		else 
		{
			left_gui.SetActive (true);
			right_gui.SetActive (true);
		}
		if (ApplicationModel.auto_acc == 1) 
		{
			throtle_button.SetActive (false);
		}
		else 
		{
			throtle_button.SetActive (true);
		}
		float speed_level1 = 0.1f;
		float speed_level2 = 0.3f;
		float speed_level3 = 0.5f;
		float speed_level4 = 0.8f;
		// velo is multiplied by 3.6 to get km/h, the unit the HUD shows and every threshold below
		// uses.
		absVelo = Mathf.Abs (car.transform.GetComponent<Drivetrain> ().velo) *3.6f;
		// Leaving x between -13 and 9, or dropping below y -2, counts as a crash; the flag is read
		// below to start the result fade.
		if (car.transform.position.x > 9 || car.transform.position.x < -13 || car.transform.position.y < -2)
		{
			ApplicationModel.isCrashed = true;
		}
		// Each branch pays for the distance since the last frame, scaled by speed band: at 120
		// km/h, factor 0.3, a frame covering 2 m adds 0.6. Speeds up to 60 and exactly 100, 150 or
		// 200 fall to the last branch, which pays nothing; every branch moves distance_covered1
		// up, so no distance is paid twice.
		if (absVelo > 60 && absVelo < 100) 
		{
			score = score +(distance_covered - distance_covered1)*speed_level1;
			current_speed_level = 1;
			distance_covered1 = distance_covered;

		}
		else if (absVelo < 150 && absVelo > 100) 
		{
			score = score +(distance_covered - distance_covered1)*speed_level2;
			distance_covered1 = distance_covered;				
			current_speed_level = 2;
		}
		else if (absVelo < 200 && absVelo > 150) 
		{
			score = score +(distance_covered - distance_covered1)*speed_level3;
			distance_covered1 = distance_covered;					
			current_speed_level = 3;
		}
		else if (absVelo > 200 ) 
		{
			score = score +(distance_covered - distance_covered1)*speed_level4;
			distance_covered1 = distance_covered;
			current_speed_level = 4;
		}
		else 
		{
			distance_covered1 = distance_covered;
			current_speed_level = 0;
		}
		// Opposite-lane tracking runs only in two-way traffic. The lane test depends on
		// is_left_handed: x below -2 for 0, x above -0.5 for 1, and no match for other values.
		if (!ApplicationModel.isOneDirection) 
		{
			bool check_side = false;
			if (ApplicationModel.is_left_handed == 0) 
			{
				check_side = car.transform.position.x < -2;
			}
			if (ApplicationModel.is_left_handed == 1) 
			{
				check_side = car.transform.position.x > -0.5f;
			}
			if ( check_side &&  !ApplicationModel.isCrashed) 
			{
				is_in_opposite = true;
				// The first frame in the lane records where the stretch began; it pays 0.3 per
				// metre, so entering at 1000 m and now being at 1050 m gives 15.
				if (update_speed_type) 
				{
					distance_covered2 = distance_covered;
					update_speed_type = false;
				}
				distance_opposite_line = (distance_covered - distance_covered2)*0.3f;
			}
			else 
			{
				update_speed_type = true;
				distance_covered2 = 0;
				is_in_opposite = false;
				// Leaving the lane, or crashing while in it, banks the stretch into
				// distance_opposite_line_overall, which the result screen adds to the score.
				if (distance_opposite_line != 0 ) 
				{
					distance_opposite_line_overall = distance_opposite_line + distance_opposite_line_overall;
				}
				distance_opposite_line = 0;

			}

		}
		// A crash starts the result fade only from the idle state, so it fires once per crash.
		if (ApplicationModel.isCrashed && loading_index == 0) 
		{
			 
			loading_index = 3;
			fading.enabled = true;

		}	
		// Replay reuses state 2 to fade in from the alpha the crash fade stopped at.
		if (ApplicationModel.replay) 
		{
			update_result = true;
			loading_index = 2;
			replay ();
			ApplicationModel.replay = false;
		}	
		if (ApplicationModel.horn) 
		{
			if (!horn_sound_source.isPlaying) {horn_sound_source.Play ();}
			light_car.GetComponent<Light>().enabled = true;
		} 
		else 
		{
			horn_sound_source.Stop ();
			time_flashing = 0;
			light_car.GetComponent<Light>().enabled = false;
		}
		// Outside x -9 to 6 and under 5 km/h for more than 3 seconds, the car is moved sideways to
		// x 0, or -3.6 when is_left_handed is not 0; being back in range then resets the timer.
		bool check_position = car.transform.position.x < 6 && car.transform.position.x > -9 ;
		if (!check_position && absVelo < 5) 
		{
			time_out += Time.deltaTime;
			if (time_out > 3) 
			{
				Vector3 t = car.transform.position;
				if (ApplicationModel.is_left_handed == 0) 
				{
					t.x = 0;
				} 
				else 
				{
					t.x = -3.6f;
				}
				car.transform.position = t;
			}
		} 
		else 
		{
			time_out = 0;
		}
		// Near-pass detection runs above 100 km/h on the road. Each side has a probe 1 ahead and
		// one 1 behind, at half the car width plus 0.8, which keeps them outside the car's own
		// collider; a pass scores when both probes on a side hit at once.
		if (absVelo > 100 && !ApplicationModel.isCrashed && !ApplicationModel.is_colliding && check_position) 
		{
			bool row1 = checkRow (x_size / 2 + 0.8f, 0.2f, 1);
			bool row2 = checkRow (x_size / 2 + 0.8f, 0.2f, -1);
			bool row1_l = checkRow (-x_size / 2 - 0.8f, 0.2f, 1);
			bool row2_l = checkRow (-x_size / 2 - 0.8f, 0.2f, -1);
			Vector3 temp_text = text_3d.transform.position;
			// The floating number climbs as the car moves on and hides 15 m past the pass; the
			// rise adds up per frame, 10/80 each frame at 10 m.
			if (distance_covered - overtake_number_position>15) {
				text_3d.SetActive (false);
			} else {
				temp_text.z = car.transform.position.z;
				temp_text.y += (distance_covered - overtake_number_position)/80;
				text_3d.transform.position = temp_text;
				if (!ApplicationModel.isCrashed) {
					text_3d.SetActive (true);
				} else {
					text_3d.SetActive (false);
				}
			}
			// isTouching latches, so a pass on the positive-x side scores 20 once; it clears only
			// when both probes on that side are clear again.
			if (row1 && row2 && !isTouching) 
			{
				if (!overtake_sound.isPlaying){overtake_sound.Play ();}
				isTouching = true;
				close_overtake += 20;
				Vector3 t = car.transform.position;
				// temp is the car position from Update_positions with only z changed, so temp.x
				// equals the car's x.
				t.x = temp.x + x_size / 2;
				t.z = 3 + t.z;
				text_3d.transform.position = t;
				text_3d.transform.LookAt (gameObject.transform.position);
				overtake_number_position = distance_covered;

			}
			if (!row1 && !row2) 
			{
				isTouching = false;
			}

			if (row1_l && row2_l && !isTouching2) 
			{
				if (!overtake_sound.isPlaying){overtake_sound.Play ();}
				isTouching2 = true;
				close_overtake += 20;
				Vector3 t = car.transform.position;
				t.x = temp.x + -x_size / 2;
				t.z = 3 + t.z;
				text_3d.transform.position = t;
				text_3d.transform.LookAt (gameObject.transform.position);
				overtake_number_position = distance_covered;

			}
			if (!row1_l && !row2_l) 
			{
				isTouching2 = false;
			}
		}
		// is_colliding is cleared once the overtake sound stops, which lets near-pass detection
		// run again.
		if (!overtake_sound.isPlaying)
			ApplicationModel.is_colliding = false;
	}
	/// <summary>
	/// Menu engine sound and car switching. Engine volumes follow the shown car's throttle and rpm;
	/// a next or previous request brings the neighbouring car in 50 behind the current one and
	/// moves the whole road back 50 to stay under it.
	/// </summary>
	void Next_prev_car()
	{
		if (throtle && no_throtle) 
		{
			float vol1 = car.transform.GetComponent <Drivetrain> ().throttle;
			// vol is the rpm fraction: throttle 1 at half max rpm gives throttle volume 1 * 0.35 *
			// 0.5 + 0.07 * 0.5 = 0.21 and pitch 1.0, with the no-throttle loop at 0.
			float vol = car.transform.GetComponent <Drivetrain> ().rpm/car.transform.GetComponent <Drivetrain> ().maxRPM;
			// Above the car's max_speed, measured as velo * 3.9, the pitch is held at 1.3 and the
			// throttle volume is eased toward 0.7 and dropped to 0.5 on reaching it; the
			// no-throttle loop keeps its last values.
			if (car.transform.GetComponent <Drivetrain> ().velo * 3.9 > car.transform.GetComponent <spcification> ().max_speed) 
			{
				vol = 0.8f;
				float velocitySpeed = 1.0f;
				vol1 = Mathf.SmoothDamp (vol1, 0.7f, ref velocitySpeed, 2 * Time.deltaTime);
				if (vol1 >= 0.7f) {vol1 = 0.5f;}
				throtle.volume = Mathf.Clamp01 (vol1 * 0.35f * vol + 0.07f * vol);
				throtle.pitch = 0.5f + 1f * vol;
			}
			else
			{
				throtle.volume = Mathf.Clamp01 (vol1 * 0.35f * vol + 0.07f * vol);
				throtle.pitch = 0.5f + 1f * vol;
				no_throtle.volume = Mathf.Clamp01 ((1 - vol1) * 0.35f * vol);
				no_throtle.pitch = 0.5f + 1f * vol;
			}
			un_mute ();
		} 
		else 
		{
			// With either source missing, as after inicialize clears them, a new pair is built on
			// the current car.
			engineThrottle = car.GetComponent<spcification> ().engineThrottle;
			AudioClip engineNoThrottle = car.GetComponent<spcification> ().no_engineThrottle;
			throtle = CreateAudioSource (engineThrottle, true, true, new Vector3 (0, 0, 0));
			no_throtle = CreateAudioSource (engineNoThrottle, true, true, new Vector3 (0, 0, 0));
		}

		if (next_car || prev_car ) 
		{
			// Requests are dropped while the menu flag is open or a car is being looked at; one
			// made during the one-second swap timer is discarded.
			if (!ApplicationModel.open_menu && !isLookingCar) 
			{
				if (!start_timer_change_camera) 
				{
					previ_car = car;
					Vector3 temp = car.transform.position;
					temp.x = inicial_position_car.x;
					temp.y = inicial_position_car.y;
					temp.z = temp.z - 50;
					if (next_car) 
					{
						current_car_number++;
					}
					if (prev_car) 
					{
						current_car_number--;
					}
					// The index wraps: next from the last car goes to 0, and previous from 0 goes
					// to the last.
					if (current_car_number >= car_to_show_number.Length) 
					{
						current_car_number = 0;
					}
					if (current_car_number < 0) 
					{
						current_car_number = car_to_show_number.Length - 1;
					}
					next_car = false;
					prev_car = false;
					car = car_to_show_number [current_car_number];
					engineThrottle = car.GetComponent<spcification> ().engineThrottle;
					AudioClip engineNoThrottle = car.GetComponent<spcification> ().no_engineThrottle;
					throtle = CreateAudioSource (engineThrottle, true, true, new Vector3 (0, 0, 0));
					no_throtle = CreateAudioSource (engineNoThrottle, true, true, new Vector3 (0, 0, 0));
					un_mute ();
					car.SetActive (true);
					car.transform.GetComponent <CarDynamics>().SetController("mobile");
					// The new car's parked spot is saved; disable_car later moves the previous car
					// there, so the two cars swap places.
					position_disabled_Car = car.transform.position;
					car.transform.position = temp;
					car.transform.eulerAngles = Vector3.zero;
					car.GetComponent <Rigidbody> ().isKinematic = false;
					car.GetComponent <Drivetrain> ().gear = 2;
					car.GetComponent <Drivetrain> ().automatic = true;
					start_timer_change_camera = true;
					update_target = true;
					ApplicationModel.car = car;
					light_car.transform.parent = null;

					// Segments, trigger and z_offset all move back 50 with the new car, so
					// update_position keeps placing segments in line with the shifted road.
					foreach (GameObject p in allParts) 
					{
						Vector3 t = p.transform.position;
						t.z = t.z - 50;
						p.transform.position = t;
					}
					Vector3 tri = triger.transform.position;
					tri.z = tri.z - 50;
					triger.transform.position = tri;
					z_offset = z_offset - 50;
				} else 
				{
					next_car = false;
					prev_car = false;
				}
			}
		} 
	}	
	/// <summary>
	/// Parks the previous car after a switch: frozen as kinematic at the new car's former spot,
	/// handed to the external controller and stripped of its engine audio children.
	/// </summary>
	void disable_car()
	{
		if (previ_car) 
		{
			previ_car.GetComponent <Rigidbody> ().isKinematic = true;
			previ_car.transform.position = position_disabled_Car;
			previ_car.transform.GetComponent <CarDynamics>().SetController("external");
			foreach(Transform t in previ_car.transform)
			{
				if (t.name == "audio") 
				{
					Destroy (t.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Moves one pooled segment forward when next_part is set. The pool comes from level and
	/// part_mode, curretn_part picks the entry and wraps, and segment and trigger go to z = i * 500
	/// + z_offset: with i = 3 and z_offset -50 both land at 1450, then i becomes 4.
	/// </summary>
	void update_position()
	{
		if (next_part) 
		{
			ApplicationModel.is_updated_part = true;
			part = null;
			if (ApplicationModel.level == 0) 
			{
				// In the menu the index wraps to 1 rather than 0; in play each pool wraps to 0.
				if (curretn_part == allParts.Length) 
				{
					curretn_part = 1;
				}
				part = allParts[curretn_part];
			}
			if (ApplicationModel.level == 1 && ApplicationModel.part_mode == 0) 
			{
				if (curretn_part == parts1.Length) 
				{
					curretn_part = 0;
				}
				part = parts1[curretn_part];
			}
			if (ApplicationModel.level == 1 && ApplicationModel.part_mode == 1) 
			{
				if (curretn_part == parts2.Length) 
				{
					curretn_part = 0;
				}
				part = parts2[curretn_part];
			}
			if (ApplicationModel.level == 1 && ApplicationModel.part_mode == 3) 
			{
				if (curretn_part == parts3.Length) 
				{
					curretn_part = 0;
				}
				part = parts3[curretn_part];
			}
			curretn_part++;
			next_part = false;
			Vector3 temp0_1 = triger.transform.position;
			// temp0 keeps allParts[0]'s x and y from Start; only its z changes here.
			temp0.z = i*500 + z_offset;
			for_triger = i * 500;
			temp0_1.z =for_triger + z_offset;
			triger.transform.position = temp0_1;
			i++;
			part.transform.position = temp0;

		
		}
	}
	/// <summary>
	/// Dispatches UI commands by exact string match, and strings it does not know do nothing.
	/// Several only raise flags: replay is handled in On_playing, next and previous in
	/// Next_prev_car.
	/// </summary>
	public void input_button(string input)
	{
		if (input == "menu") 
		{
			ApplicationModel.level = 0;
		}
		if (input == "replay") 
		{
			ApplicationModel.replay = true;
		}
		if (input == "open_menu_prev") 
		{
			loading2 = true;
		}
		// Opening the menu rebuilds the road, reselects the shown car and restores time scale,
		// then state 2 fades the overlay out.
		if (input == "open_menu") 
		{
			loading_index = 2;
			open_main_menu ();
			open_menu = true;
			ApplicationModel.open_menu = true;
			Time.timeScale = 1f;
			next_prev.GetComponent<CircularMenu>().ShowMenu (false);
			pause_button.GetComponent<CircularMenu>().HideMenu (false);
			menu_button.GetComponent<CircularMenu>().HideMenu (false);
			loading2 = false;
			un_mute ();
		}
		// Play sizes the fade overlay to the screen and opens the traffic-mode dialog, state 5;
		// the location dialog follows, and its choice starts the load fade.
		if (input == "play") 
		{
			fading.pixelInset = new Rect (0, 0, Screen.width, Screen.height);
			loading_index = 5;
			next_prev.GetComponent<CircularMenu>().HideMenu (false);
		}
		if (input == "next") 
		{
			next_car = true;
		}
		if (input == "continiue") 
		{
			pause_button.GetComponent <CircularMenu>().ShowMenu (false);
			menu_button.GetComponent <CircularMenu>().HideMenu (false);
			Time.timeScale = 1;
			un_mute ();
			pause_game = false;
		}
		// Pausing freezes time and silences the listener; continiue undoes both.
		if (input == "pause") 
		{
			pause_button.GetComponent <CircularMenu>().HideMenu (true);
			Time.timeScale = 0;
			mute ();
			pause_game = true;
			ApplicationModel.show_pause_menu = true;
			GUIS.SetActive (false);
		}
		if (input == "previous") 
		{
			prev_car = true;
		}
	}
	/// <summary>
	/// AudioListener settings are global, so this silences and pauses every source in the scene.
	/// </summary>
	void mute()
	{
		AudioListener.volume = 0;
		AudioListener.pause = true;
	}
	void un_mute()
	{
		AudioListener.volume = 1;
		AudioListener.pause = false;
	}
	/// <summary>
	/// Location dialog, state 6: Highway picks part mode 0, Desert 3 and City 1, and each starts
	/// the load fade from a clear overlay; BACK returns to the traffic-mode dialog.
	/// </summary>
	void choose_location()
	{
		
		GUI.Box(new Rect(Screen.width/2 - scale_widht(600) , Screen.height/2 - scale_height(350),scale_widht(1200),scale_height(700)), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(600) , Screen.height/2 - scale_height(350),scale_widht(1200),scale_height(700)), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(600) , Screen.height/2 - scale_height(350),scale_widht(1200),scale_height(700)), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(600) , Screen.height/2 - scale_height(350),scale_widht(1200),scale_height(700)), string.Empty);
		loading_style.fontSize = scale_widht(60);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(200), Screen.height/2 - scale_height(290), scale_widht(400),h50), "Location:",loading_style);
		loading_style.fontSize = scale_widht(40);
		loading_style.normal.textColor = Color.green;
		GUI.Box(new Rect(Screen.width/2 - scale_widht(522),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(522),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);
		if (GUI.Button(new Rect(Screen.width/2 - scale_widht(522),Screen.height/2 - scale_height(120), scale_widht(300),scale_widht(300)), string.Empty,loading_style))	
		{
			ApplicationModel.part_mode = 0;
			loading_index = 1;
			stop_fading = false;
			fading.enabled = true;
			fading.color = Color.clear;
		}
		GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(522),Screen.height/2 - scale_height(116), scale_widht(300),scale_widht(300)),highway_mode);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(461),Screen.height/2 + scale_height(-262), scale_widht(180),scale_height(180)), "Highway",loading_style);

		GUI.Box(new Rect(Screen.width/2 + scale_widht(-139),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);
		GUI.Box(new Rect(Screen.width/2 + scale_widht(-139),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);
		if (GUI.Button(new Rect(Screen.width/2 + scale_widht(-139),Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), string.Empty,loading_style))	
		{
			ApplicationModel.part_mode = 3;
			loading_index = 1;
			stop_fading = false;
			fading.enabled = true;
			fading.color = Color.clear;
		}
		GUI.Box(new Rect(Screen.width/2 + scale_widht(-81),Screen.height/2 + scale_height(-262), scale_widht(180),scale_height(180)), "Desert",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(-139),Screen.height/2 - scale_height(116), scale_widht(300),scale_widht(300)),desert_mode);

		GUI.Box(new Rect(Screen.width/2 + scale_widht(239),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);
		GUI.Box(new Rect(Screen.width/2 + scale_widht(239),Screen.height/2 - scale_height(198), scale_widht(300),h400), string.Empty);

		if (GUI.Button(new Rect(Screen.width/2 + scale_widht(239),Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), string.Empty,loading_style))	
		{
			ApplicationModel.part_mode = 1;
			loading_index = 1;
			stop_fading = false;
			fading.enabled = true;
			fading.color = Color.clear;
		}
		GUI.Box(new Rect(Screen.width/2 + scale_widht(297),Screen.height/2 + scale_height(-262), scale_widht(180),scale_height(180)), "City",loading_style);
		GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(239),Screen.height/2 - scale_height(116), scale_widht(300),scale_widht(300)),city_mode);


	
		// Opposite-lane counters are cleared on every draw of the dialog, so a new run starts from
		// zero.
		update_speed_type = false;
		distance_opposite_line_overall = 0;
		distance_opposite_line = 0;
		loading_style.fontSize = scale_widht(30);
		loading_style.normal.textColor = Color.green;
		GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(70), Screen.height/2 + scale_height(275), w140, scale_height(70)), rect_white_round_edge);
		if (GUI.Button(new Rect(Screen.width/2 - scale_widht(70), Screen.height/2 + scale_height(275), w140, scale_height(70)), "BACK",loading_style)) 
		{
			loading_index = 5;
		}
	}
	/// <summary>
	/// Traffic-mode dialog, state 5: Two Way clears isOneDirection, which turns on opposite-lane
	/// scoring in On_playing, and One Way sets it; either moves on to the location dialog, and BACK
	/// closes the dialog.
	/// </summary>
	void choose_traffic_mode()
	{
		GUI.Box(new Rect(Screen.width/2 - scale_widht(400) , Screen.height/2 - scale_height(300),scale_widht(800),scale_height(600)), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(400) , Screen.height/2 - scale_height(300),scale_widht(800),scale_height(600)), string.Empty);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(400) , Screen.height/2 - scale_height(300),scale_widht(800),scale_height(600)), string.Empty);
		loading_style.fontSize = scale_widht(60);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(200), Screen.height/2 - scale_height(280), scale_widht(400),h50), "TRAFFIC MODE:",loading_style);
		loading_style.fontSize = scale_widht(40);
		loading_style.normal.textColor = Color.white;
		GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(350), Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), circle_white_edge);
		if (GUI.Button(new Rect(Screen.width/2 - scale_widht(350),Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), string.Empty,loading_style)) 
		{
			ApplicationModel.isOneDirection = false;
			loading_index = 6;
			stop_fading = false;
			fading.enabled = true;
			fading.color = Color.clear;
		}

		GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(280), Screen.height/2 - scale_widht(100), scale_widht(160),scale_widht(160)), two_way_texture);
		GUI.Box(new Rect(Screen.width/2 - scale_widht(290) , Screen.height/2 + scale_widht(20),scale_widht(180),scale_widht(180)), "Two Way",loading_style);

		GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(50), Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), circle_white_edge);
		if (GUI.Button(new Rect(Screen.width/2 + scale_widht(50),Screen.height/2 - scale_widht(120), scale_widht(300),scale_widht(300)), string.Empty,loading_style))
		{
			ApplicationModel.isOneDirection = true;
			loading_index = 6;
			stop_fading = false;
			fading.enabled = true;
			fading.color = Color.clear;
		}
		GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(125), Screen.height/2 - scale_widht(100), scale_widht(160),scale_widht(160)), one_way_texture);
		GUI.Box(new Rect(Screen.width/2 + scale_widht(110) , Screen.height/2 + scale_widht(20),scale_widht(180),scale_widht(180)), "One Way",loading_style);

		update_speed_type = false;
		distance_opposite_line_overall = 0;
		distance_opposite_line = 0;
		loading_style.fontSize = scale_widht(30);
		loading_style.normal.textColor = Color.green;
		GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(70), Screen.height/2 + scale_height(220), w140, scale_height(70)), rect_white_round_edge);
		if (GUI.Button(new Rect(Screen.width/2 - scale_widht(70), Screen.height/2 + scale_height(220), w140, scale_height(70)), "BACK",loading_style)) 
		{
			loading_index = 0;
		}
	}
	/// <summary>
	/// Returns to the car menu: silences the driven car, reloads every allParts segment destroyed
	/// by inicialize, restores the recorded layout and resets the selected car, trigger and
	/// counters.
	/// </summary>
	void open_main_menu ()
	{
		isIniticialized = false;
		watch = false;
		app_show_counter=1;
		ApplicationModel.level = 0;
		result_button.GetComponent<CircularMenu>().HideMenu (false);
		GameObject old_car = car;
		if (old_car.GetComponent<SoundController> ()) 
		{
			old_car.GetComponent<SoundController> ().enable = false;
			old_car.GetComponent<SoundController> ().inicilize_sounds = false;
		}
		foreach(Transform t in old_car.transform)
		{
			if (t.name == "audio") 
			{
				Destroy (t.gameObject);
			}
		}
		// These engine sources go on the car that was driven, since car still refers to it until
		// the reselection below.
		engineThrottle = car.GetComponent<spcification> ().engineThrottle;
		AudioClip engineNoThrottle = car.GetComponent<spcification> ().no_engineThrottle;
		throtle = CreateAudioSource (engineThrottle, true, true, new Vector3 (0, 0, 0));
		no_throtle = CreateAudioSource (engineNoThrottle, true, true, new Vector3 (0, 0, 0));
		ApplicationModel.isCrashed = false;
		car = car_to_show_number[current_car_number];
		car.SetActive (true);
		int i = 0;
		Destroy(parts3[0]);
		Destroy(parts3[1]);
		Destroy(parts3[2]);
		// Destroyed Unity objects compare equal to null, so each segment removed by inicialize is
		// reloaded as part1, part2 and so on from index + 1. Assigning elements of an array inside
		// a foreach over it is allowed.
		foreach (GameObject p in allParts) 
		{
			if (allParts [i] == null) 
			{
				int pp = i + 1;
				allParts [i] = (GameObject)Instantiate (Resources.Load ("part" + pp));
			}
			allParts [i].transform.position = All_part_positions [i];
			// Rebuilds the pools: allParts[0..1] become parts2, and the rest fill parts1 from
			// index 0.
			if (i == 0 || i == 1) 
			{
				parts2 [i] = allParts [i];
			} 
			else 
			{
				parts1 [i - 2]	= allParts [i];
			}
			i++;
		}
		car.transform.position = inicial_position_car;
		triger.transform.position = triger_initicial_pos;
		open_menu = false;

		car.transform.GetComponent <CarDynamics>().SetController("mobile");
		position_disabled_Car = car.transform.position;

		curretn_part = 2;
		this.i = 1;
		car.transform.eulerAngles = Vector3.zero;
		car.GetComponent <Rigidbody> ().velocity = Vector3.zero;
		car.GetComponent <Rigidbody> ().isKinematic = false;
		GetComponent<CarCameras>().target = car.transform;
		update_target = true;

		un_mute ();
	}
	/// <summary>
	/// Shop screen for the shown car. A car is owned when the PlayerPrefs key car plus its number
	/// is nonzero. Unowned cars show a price and BUY, or a watch offer for car 4, and BUY opens a
	/// confirm or not-enough-money dialog through preBuy. Owned cars get colour swatches and a Play
	/// button.
	/// </summary>
	void show_main_menu ()
	{
		int car_price = car.GetComponent <spcification> ().price;
		int curretn_car = car.GetComponent <spcification>().car_number;
		int isBought = PlayerPrefs.GetInt ("car"+curretn_car);
		bool isBought2 ;
		if (isBought == 0)
			isBought2 = false; 
		else
			isBought2 = true;
		
		if (!isBought2 && !preBuy) 
		{
			if (curretn_car == 4) 
			{
				string str = "Watch";
				if (watch) 
				{
					str = "Loading...";	
				}
				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(200)/2, Screen.height/2 - scale_height(140+variable_height), scale_widht(200),scale_widht(200)), circle);
				loading_style.normal.textColor = Color.green;
				loading_style.fontSize = scale_widht(28);
				GUI.Box(new Rect(Screen.width/2 - scale_widht(200)/2, Screen.height/2 - scale_height(140+variable_height), scale_widht(200),scale_widht(200)), "Watch & \n Get it free",loading_style);

				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(110)/2, Screen.height/2 + scale_height(120-variable_height), scale_widht(110),scale_widht(110)), circle_white_edge);
				if (watch) 
				{
					loading_style.fontSize = scale_widht(18);
				}
				if (GUI.Button(new Rect(Screen.width/2 - scale_widht(110)/2, Screen.height/2 + scale_height(120-variable_height), scale_widht(110),scale_widht(110)), str,loading_style)) 
				{
					// Pressing raises the ad request and the watch flag, which changes the label
					// to Loading...; no ownership is granted in this method.
					appodeal_show.show_appo = true;
					watch = true;
					preBuy = false;

				}
			}
			else 
			{
				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(200)/2, Screen.height/2 - scale_height(140+variable_height), scale_widht(200),scale_widht(200)), circle);
				loading_style.normal.textColor = Color.green;
				GUI.Box(new Rect(Screen.width/2 - scale_widht(200)/2, Screen.height/2 - scale_height(140+variable_height), scale_widht(200),scale_widht(200)), car_price+"$",loading_style);
				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(110)/2, Screen.height/2 + scale_height(120-variable_height), scale_widht(110),scale_widht(110)), circle_white_edge);
				// The balance is checked when BUY is pressed, so the dialog shows the state at
				// that moment; money is taken only on YES.
				if (GUI.Button(new Rect(Screen.width/2 - scale_widht(110)/2, Screen.height/2 + scale_height(120-variable_height), scale_widht(110),scale_widht(110)), "BUY",loading_style) && !isLookingCar)
				{
					if (PlayerPrefs.GetInt("money") < car_price) 
					{not_enough_money = true;}
					else 
						not_enough_money = false;
					preBuy = true;
				}
			}
		}
		if (preBuy)
		{
			if(!not_enough_money)
			{
				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(400)/2, Screen.height/2 - scale_widht(400)/2, scale_widht(400),scale_widht(400)), circle);
				loading_style.normal.textColor = Color.white;
				loading_style.fontSize = scale_widht(36);
				GUI.Box(new Rect(Screen.width/2 - scale_widht(500)/2, Screen.height/2 - scale_widht(600)/2, scale_widht(500),scale_widht(500)), "Do you want to buy \n this car for "+car_price+"$?",loading_style);
				loading_style.normal.textColor = Color.green;
				if (GUI.Button(new Rect(Screen.width/2 - scale_widht(300)/2, Screen.height/2 + scale_height(10), scale_widht(100),scale_widht(100)), "YES",loading_style)) 
				{
					car.GetComponent <spcification> ().isBought = true;
					// Money and ownership are both written to PlayerPrefs, so they persist across
					// sessions.
					PlayerPrefs.SetInt ("money",PlayerPrefs.GetInt("money")-car_price);
					PlayerPrefs.SetInt ("car"+curretn_car, 1);
					preBuy = false;
				}
				loading_style.normal.textColor = Color.red;
				if (GUI.Button(new Rect(Screen.width/2 + scale_widht(110)/2, Screen.height/2 + scale_height(10), scale_widht(100),scale_widht(100)), "NO",loading_style)) 
				{
					preBuy = false;
				}
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(400)/2, Screen.height/2 - scale_widht(400)/2, scale_widht(400),scale_widht(400)), circle);
				loading_style.normal.textColor = Color.white;
				loading_style.fontSize = scale_widht(36);
				GUI.Box(new Rect(Screen.width/2 - scale_widht(500)/2, Screen.height/2 - scale_widht(600)/2, scale_widht(500),scale_widht(500)), "Insuffiecent Money",loading_style);
				loading_style.normal.textColor = Color.green;
				if (GUI.Button(new Rect(Screen.width/2 - scale_widht(300)/2, Screen.height/2 + scale_height(10), scale_widht(100),scale_widht(100)), "OK",loading_style)) 
				{
					not_enough_money = false;
					preBuy = false;
				}
				loading_style.normal.textColor = Color.red;
				if (GUI.Button(new Rect(Screen.width/2 + scale_widht(110)/2, Screen.height/2 + scale_height(10), scale_widht(100),scale_widht(100)), "OK",loading_style)) 
				{
					preBuy = false;
					not_enough_money = false;
				}
			}
		}
		// Each swatch draws an edge ring and the texture at one index, and applies traffic.colors
		// at the same index to car_mat; on screen the indices run 3, 0, 1, 2, 4, 5, 6.
		if (isBought2) 
		{
			Material car_mat = car.GetComponent<spcification> ().car_mat;
			int siz = scale_widht (60);
			int vert_size = scale_height (25);
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(220)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(220)- offset_horizantal, vert_size, siz,siz), textures_diff_color[3]);
			if (GUI.Button(new Rect(Screen.width/2 - scale_widht(220)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [3];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(145)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(145)- offset_horizantal, vert_size, siz,siz), textures_diff_color[0]);
			if (GUI.Button(new Rect(Screen.width/2 - scale_widht(145)- offset_horizantal, vert_size, siz, siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [0];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(70)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 - scale_widht(70)- offset_horizantal, vert_size, siz,siz), textures_diff_color[1]);
			if (GUI.Button(new Rect(Screen.width/2 - scale_widht(70)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [1];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(5)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(5)- offset_horizantal, vert_size, siz,siz), textures_diff_color[2]);
			if (GUI.Button(new Rect(Screen.width/2 + scale_widht(5)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [2];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(80)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(80)- offset_horizantal, vert_size, siz,siz), textures_diff_color[4]);
			if (GUI.Button(new Rect(Screen.width/2 + scale_widht(80)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [4];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(155)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(155)- offset_horizantal, vert_size, siz,siz), textures_diff_color[5]);
			if (GUI.Button(new Rect(Screen.width/2 + scale_widht(155)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [5];
			}
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(230)- offset_horizantal, vert_size, siz,siz), circle_color_edge);
			GUI.DrawTexture(new Rect(Screen.width/2 + scale_widht(230)- offset_horizantal, vert_size, siz,siz), textures_diff_color[6]);
			if (GUI.Button(new Rect(Screen.width/2 + scale_widht(230)- offset_horizantal, vert_size, siz,siz),string.Empty,loading_style)) 
			{
				car_mat.color  =  traffic.colors [6];
			}
		}
		GUI.DrawTexture(new Rect(scale_widht(10), Screen.height - scale_height(130), scale_widht(200),h120), rect_menu_rounded);
		loading_style.normal.textColor = Color.white;
		loading_style.fontSize = scale_widht(28);
		if (GUI.Button(new Rect(scale_widht(10), Screen.height  - scale_height(130), scale_widht(200),h120), "SETTINGS",loading_style)) 
		{
			ApplicationModel.show_s = true;
		}
		loading_style.fontSize = scale_widht(36);
		if (isBought2) 
		{
			GUI.DrawTexture(new Rect(Screen.width - scale_widht(210), Screen.height - scale_height(130), scale_widht(200),h120), rect_menu_rounded);
			if (GUI.Button(new Rect(Screen.width -scale_widht(210), Screen.height -scale_height(130), scale_widht(200),h120), "Play",loading_style)) 
			{
				input_button("play");
			}
		}
	}

	void Car_setting () 
	{
	}
	/// <summary>
	/// Builds a child named audio on the current car that holds an AudioSource. Looping sources
	/// start at volume 0, and all are fully 3D with spatialBlend 1. Horn and overtake clips are
	/// moved under horn_parent and renamed, which keeps them out of the name-based cleanup in
	/// inicialize, open_main_menu and disable_car.
	/// </summary>
	AudioSource CreateAudioSource (AudioClip clip, bool loop, bool playImmediately, Vector3 position)
	{
		

		GameObject s = new GameObject("audio");
		s.transform.parent = car.transform;
		s.transform.localPosition = position;
		s.transform.localRotation = Quaternion.identity;
		s.AddComponent(typeof(AudioSource));
		s.GetComponent<AudioSource>().clip = clip;
		s.GetComponent<AudioSource>().playOnAwake = false;

		if (loop)
		{
			s.GetComponent<AudioSource>().volume = 0.0f;
			s.GetComponent<AudioSource>().loop = true;
		}
		else
		{
			s.GetComponent<AudioSource>().loop = false;
		}

		if (playImmediately)
		{
			s.GetComponent<AudioSource>().Play();
		}
	
		s.GetComponent<AudioSource> ().spatialBlend = 1f;
		if (clip == horn_sound_clip) 
		{
			s.transform.parent = horn_parent.transform;
			s.transform.localPosition = Vector3.zero;
			s.name = "horn";
		}
		if (clip == overtake_sound_clip) 
		{
			s.transform.parent = horn_parent.transform;
			s.transform.localPosition = Vector3.zero;
			s.name = "overtake_sound";
		}
		return s.GetComponent<AudioSource>();
	}
	/// <summary>
	/// Tests for any collider within 0.1 of a point offset from the car by x, y and z along world
	/// axes, not the car's local axes.
	/// </summary>
	bool checkRow(float x,float y, float z)
	{
		Vector3 ray_start = car.transform.position;
		ray_start.x = ray_start.x + x;
		ray_start.z = ray_start.z + z;
		ray_start.y = ray_start.y + y;
		return Physics.CheckSphere(ray_start, 0.1f);
	}
	/// <summary>
	/// Scales a width from a 1366-wide layout using integer maths: on a 1920-wide screen, 60 gives
	/// 115200 / 1366 = 84.
	/// </summary>
	int scale_widht(int input)
	{
		return Screen.width * input/1366;
	}
	/// <summary>
	/// Scales a height the same way against 730: on a 1080-high screen, 50 gives 54000 / 730 = 73.
	/// </summary>
	int scale_height(int input)
	{
		return Screen.height  * input/730;
	}
}
