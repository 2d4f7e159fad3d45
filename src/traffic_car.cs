/*
 * Runs AI traffic around the player's car from a fixed pool of prefab instances that are created
 * once and parked inactive. Awake builds the showable and truck-flagged cars. The first playing
 * frame after the static inicialize flag is set builds the rest. Each Update moves four lane
 * markers around the player. At level 1, playing takes the next car from the circular free_cars
 * queue, picks a lane and distance from the pre-rolled randoms table, and enables the car only if
 * sphere overlap tests find the spot empty; disable and the replay methods put cars back.
 */
using UnityEngine;

public class traffic_car : MonoBehaviour {

	public static GameObject toFollow;
	public static GUITexture gas;
	public static GUITexture brake;
	public static GUITexture left;
	public static GUITexture right;
	public static GUITexture horn_texture;
	public GameObject mini;
	public GameObject firtly;
	public Transform target1;
	public Transform mc;
	public int number;
	public int current_cars;
	public int max_car;
	private int i;
	private int i2;
	public Skidmarks skidmarks;
	private BoxCollider m_Collider;
	/// <summary>
	/// Every pooled car by creation index; unlike free_cars, entries are not cleared on spawn, so
	/// the replay methods can walk all of them.
	/// </summary>
	public GameObject[] cars;
	/// <summary>
	/// Circular queue of parked cars: playing reads at number_to_enable and nulls the slot it
	/// spawns, while disable writes at number_to_disable.
	/// </summary>
	public GameObject[] free_cars;
	/// <summary>
	/// create_all_cars sets it to Length - 1, null slots included; each spawn subtracts one, each
	/// disable adds one, and playing stops spawning below zero.
	/// </summary>
	public int size_of_free_cars;
	private float timer_to_creat_Car;
	private Vector3 position_to_Create;
	public GameObject car;
	private int i3;
	/// <summary>
	/// Fifty lane values, each 1 to 4, filled in Start and walked by playing with i2.
	/// </summary>
	public int[] randoms;
	/// <summary>
	/// Static request: when it is set with car_to_disable, the next Update disables that car once
	/// and clears the flag.
	/// </summary>
	public static bool isDisable;
	public static int to_disable;
	public static GameObject car_to_disable;
	/// <summary>
	/// Lane markers, one per lane x; Update moves them each frame and each spawned car gets its
	/// lane's marker as target_1.
	/// </summary>
	public GameObject d1;
	public GameObject d2;
	public GameObject d3;
	public GameObject d4;
	public GameObject checking_space;
	public static bool inicialize;
	public bool check_space;
	public float radius=3f;
	public float y_pos=3.2f;
	public int inicial_car_counter;
	public bool inicial_car_creation;
	public int offset;

	public Material toyota_mat;
	public Material golf_mat;
	public Material vw_mat;
	public Material Truck_mat;
	public Material truck2_mat;
	public Material[] materials;
	public Color[] colors;
	public Color brown;
	public Color orange;
	public GameObject car_to_destroy;
	private int random;
	private int prev_random;
	private int number_car;
	private GameObject car_to_create;
	private GameObject sphere;
	public Texture l200_texture1;
	public Texture l200_texture2;
	public Texture l200_texture3;
	public Texture hummer_texture1;
	public Texture hummer_texture2;
	public Texture hummer_texture3;
	public int number_enabled_car;
	public int number_to_enable;
	public int number_to_disable;
	public int length;
	public int number_off_all_car;
	public int number_of_road_car;
	public GameObject light;
	public int choosed_car_number;
	private Vector3 temp;
	public int showing_car_counter;
	public int car_to_show_length;
	public Skidmarks skidclone;
	/// <summary>
	/// Chooses which prefabs create_car builds: true for showable and truck-flagged cars, false for
	/// all others.
	/// </summary>
	public bool create_only_cars_to_play;
	public bool remaining_created=false;
	private game_controller controller;
	private int random_color_counter;
	/// <summary>
	/// Base road-car count, copied in Start from the inspector value that playing later raises.
	/// </summary>
	private int inicial_Car_on_road;

	// Use this for initialization
	void Start () {
		random_color_counter = 0;
		remaining_created = false;
		number_to_enable =0;
		 radius=3f;
		 y_pos=3.2f;
		// Random.Range with int arguments excludes the upper bound, so entries are 1 to 4; a value
		// equal to the previous one gets one re-roll, which can still repeat it.
		randoms =new int[50];
		inicial_Car_on_road = number_of_road_car;
		
		for (int i=0; i<randoms.Length; i++) {
			int random = UnityEngine.Random.Range(1,5);
			if (random!=prev_random) 
			{
				randoms [i] = random;
			}
		else{
			randoms [i] = UnityEngine.Random.Range(1,5);
			}
			prev_random = randoms [i];
		}


	
		// Horn sensor: a root object carrying triger and a 1 x 1 x 9 trigger box, which triger
		// keeps 8 units ahead of the player.
		GameObject horn_sensor = new GameObject("for_horn");
		horn_sensor.AddComponent<triger>().enabled=true;
		m_Collider = horn_sensor.gameObject.AddComponent<BoxCollider>();
		
		// Set collider size and position
		m_Collider.transform.localPosition = new Vector3(0F,0F,9);
		m_Collider.size = new Vector3(1f,1f,9f);
		m_Collider.isTrigger = true;

		inicialize = false;
	}
	/// <summary>
	/// Awake runs before Start, so the first creation pass and the car_to_show_number array exist
	/// before any Start reads them.
	/// </summary>
	void Awake(){
		controller = GetComponent<game_controller>();
		create_only_cars_to_play = true;
		create_all_cars();
	}

	/// <summary>
	/// While the static replay flag stays set, every LateUpdate disables all traffic except the
	/// chosen car.
	/// </summary>
	void LateUpdate(){
		if (ApplicationModel.replay) {
		    replay();
		}


	}

	void Update () {
		
		if (isDisable) 
		{
			if (car_to_disable!=car) {
				disable(car_to_disable);
			}
			isDisable = false;
		}

		// Re-read each frame; while it is null, the marker block is skipped and temp keeps its
		// last value.
		car = gameObject.GetComponent<game_controller>().car;

		if (car) {
			temp = car.transform.position;
			int distance_to_destroy_forward = ApplicationModel.distance_to_destroy_forward;
		    
			// Markers use the spawn lanes' x values. Lanes moving with the player get a marker
			// distance_to_destroy_forward ahead of the player, and oncoming lanes get one 40 units
			// behind. is_left_handed swaps which pair is oncoming, and in one-direction mode all
			// four are ahead.
			if (!ApplicationModel.isOneDirection) {
				// TWO DIRECTIONS

				if (ApplicationModel.is_left_handed==0) {
					//if RIGHT handed
					d1.transform.position =new Vector3(3.75f,0.6f,temp.z+distance_to_destroy_forward);
					d2.transform.position =new Vector3(0.19f,0.6f,temp.z+distance_to_destroy_forward);
					d3.transform.position =new Vector3(-3.64f,0.6f,temp.z-40);
					d4.transform.position = new Vector3(-7f,0.6f, temp.z-40);
				}
				else{

					//if LEFT hander
					d1.transform.position =new Vector3(3.75f,0.6f,temp.z-40);
					d2.transform.position =new Vector3(0.19f,0.6f,temp.z-40);
					d3.transform.position =new Vector3(-3.64f,0.6f,temp.z+distance_to_destroy_forward);
					d4.transform.position = new Vector3(-7f,0.6f, temp.z+distance_to_destroy_forward);
				}
			}
            
		    else{ //ONE DIRECTION

				d1.transform.position =new Vector3(3.75f,0.6f,temp.z+distance_to_destroy_forward);
				d2.transform.position =new Vector3(0.19f,0.6f,temp.z+distance_to_destroy_forward);
				d3.transform.position =new Vector3(-3.64f,0.6f,temp.z+distance_to_destroy_forward);
				d4.transform.position = new Vector3(-7f,0.6f, temp.z+distance_to_destroy_forward);
			}
		}

		if (ApplicationModel.open_menu) {
			replay_for_open_main();
			ApplicationModel.open_menu = false;
		}
		if (ApplicationModel.level == 1) {
			playing();
		}

	}


	/// <summary>
	/// One-time start of play: records the chosen car's number for replay, builds the remaining
	/// prefabs once, unpauses, and hides the pause menu.
	/// </summary>
	public void  inicialize_first(){
		choosed_car_number = car.GetComponent<MobileCarController>().number;
		create_only_cars_to_play = false;

		if (!remaining_created) {
			create_remaining_cars ();
		}
		Time.timeScale = 1;
		gameObject.GetComponent<game_controller> ().pause_button.GetComponent<CircularMenu> ().ShowMenu (false);
	}



	void playing () {
        
		if (inicialize) {
			inicialize_first();
			inicialize = false;
		}
		// Density rises by one car per 1000 units covered, up to +3; for example, a base of 4 at
		// distance 2500 gives 6.
		if(controller.distance_covered < 1000){
			number_of_road_car = inicial_Car_on_road;
		}
		else if(controller.distance_covered < 2000){
			number_of_road_car = inicial_Car_on_road+1 ;
		}
		else if(controller.distance_covered < 3000){
			number_of_road_car = inicial_Car_on_road+2;
		}
		else {
			number_of_road_car = inicial_Car_on_road+3;
		}

		// At most one car spawns per frame, and only while the road is under target, the player
		// has not crashed, and a free slot remains.
		if (number_enabled_car < number_of_road_car && !ApplicationModel.isCrashed && size_of_free_cars >= 0) {
			// The player's car can be one of the pooled instances, so its slot is skipped,
			// wrapping at the end.
			if (free_cars[number_to_enable] == car) {
				number_to_enable++;
				if (number_to_enable == free_cars.Length) {
					number_to_enable = 0;
				}
			}

			// A null slot spawns nothing, and the read index stays where it is.
			car_to_create = free_cars[number_to_enable];

			if (car_to_create ) {


				// The current entry picks the lane, and the previous entry gives a z offset (1 →
				// +5, 2 → -10, 3 → +10, 4 → -10). After index 49 the walk restarts at 0, so the
				// next lane read is randoms[1].
				i2 = i2 + 1;
				random = randoms [i2];
				int prev = randoms [i2-1];
				int z_temp = 0;
				if (prev == 1) {
					z_temp = 5;
				}
				if (prev == 2) {
					z_temp = -10;
				}
				if (prev == 3) {
					z_temp = 10;
				}
				if (prev == 4) {
					z_temp = -10;
				}

				if (i2 == 49) {
					i2 = 0;
				}

				// Lane 1 is at x 3.75 and z +180, lane 2 at 0.19 and +160, lane 3 at -3.64 and
				// +170, and lane 4 at -7 and +150, relative to the player. Example: player at z
				// 100, lane 3, previous entry 2 gives 100 + 170 - 10 = 260.
				float x_pos=0;
				if (random == 1) {//just for creating cars
					position_to_Create = new Vector3 (3.75f, 0.8f, temp.z + 180 + z_temp);
					x_pos = 3.75f;
					car_to_create.GetComponent<MouseCarController>().target_1 = d1.transform;
				}

				if (random == 2) {
					position_to_Create = new Vector3 (0.19f, 0.8f, temp.z + 160 + z_temp);
					x_pos = 0.19f;
					car_to_create.GetComponent<MouseCarController>().target_1 = d2.transform;
				}

				if (random == 3) {
					position_to_Create = new Vector3 (-3.64f, 0.8f, temp.z + 170 + z_temp);
					x_pos = -3.64f;
					car_to_create.GetComponent<MouseCarController>().target_1 = d3.transform;
				}

				if (random == 4) {
					position_to_Create = new Vector3 (-7f, 0.8f, temp.z + 150 + z_temp);
					x_pos = -7;
					car_to_create.GetComponent<MouseCarController>().target_1 = d4.transform;
				}


				float z_size = car_to_create.GetComponent<MouseCarController>().z_size/2f;

				temp.z = position_to_Create.z;
				// Spheres at the car's rear, centre and front look for any collider; a single hit
				// cancels the spawn and leaves the slot and counters untouched, so the next frame
				// retries with the next randoms entry.
				check_space = checkRow (x_pos,y_pos,temp.z - z_size,radius) ||checkRow (x_pos,y_pos,temp.z,radius)||checkRow(x_pos,y_pos,temp.z + z_size,radius);
				if (!check_space) {
					timer_to_creat_Car= 0;
					free_cars[number_to_enable] = null;
					size_of_free_cars--;

					// In two-direction mode, lanes 1 and 2 face yaw 0 and lanes 3 and 4 face yaw
					// 180 for right-hand traffic; left-hand traffic swaps them.
					if (!ApplicationModel.isOneDirection) {
							if(random==1||random==2){
							if (ApplicationModel.is_left_handed == 0) {
									enable (position_to_Create, car_to_create, new Vector3 (0, 0, 0));
								} else {
									enable(position_to_Create,car_to_create,new Vector3(0,180,0));
								}

						} else {
							if (ApplicationModel.is_left_handed == 0) {
								enable (position_to_Create, car_to_create, new Vector3 (0, 180, 0));
							} else {
								enable(position_to_Create,car_to_create,new Vector3(0,0,0));
							}
						}
				}

					else{//ONE DIRECTION
						enable(position_to_Create,car_to_create,new Vector3(0,0,0));
					}
				}
			
		}
		
	}
}


/// <summary>
/// Disables every pooled car except the chosen index. Because disable changes the counters per car,
/// the queue indices and enabled count are zeroed afterward.
/// </summary>
public void replay(){
	size_of_free_cars = -1;
	for (int i=0; i<cars.Length; i++) 
	{
		if (i!=choosed_car_number) 
		{
			disable(cars[i]);
		}
	}
	number_to_enable =0;
	number_enabled_car =0;
	number_to_disable =0;
}

/// <summary>
/// Like replay, but keeps the car game_controller is currently showing, then makes its first shown
/// car the player car.
/// </summary>
public void replay_for_open_main(){
	size_of_free_cars = -1;
	for (int i=0; i<cars.Length; i++) 
	{
		if (cars[i]!=gameObject.GetComponent<game_controller>().car_to_show_number[gameObject.GetComponent<game_controller>().current_car_number]) 
		{
			disable(cars[i]);
		}
	}
	car = gameObject.GetComponent<game_controller>().car_to_show_number[0];
	number_to_enable =0;
	number_enabled_car =0;
	number_to_disable =0;
}

/// <summary>
/// Returns a car to the pool: its physics are frozen and zeroed, its AI target is cleared, it is
/// parked under the road at x = -5 * to_disable and deactivated, and it is stored at the write
/// index.
/// </summary>
public void disable(GameObject car2){
	number_enabled_car--;
	car2.GetComponent<Rigidbody>().isKinematic = true;
	car2.GetComponent<MouseCarController>().target_1=null;
	car2.GetComponent<MouseCarController>().isEnabled = false;
	car2.transform.position = new Vector3(-5*to_disable,-50,-20);
	car2.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
	car2.GetComponent<Rigidbody>().velocity = Vector3.zero;
	size_of_free_cars++;
	// If the write slot holds the player's car, that slot is kept and the next one, with
	// wraparound, is used; the index then advances past the slot written.
	if (free_cars [number_to_disable] != car) {
		free_cars [number_to_disable] = car2;
	} else {
		number_to_disable ++;
		if (number_to_disable == free_cars.Length) {
			number_to_disable = 0;
		}
		free_cars [number_to_disable] = car2;
	}
		car2.SetActive (false);
		number_to_disable ++;
		if (number_to_disable == free_cars.Length) {
			number_to_disable = 0;
		}
}


/// <summary>
/// Turns a pooled car back on: advances the read index, recolours the car, clears its lane-change
/// flags before re-enabling the AI and physics, and places it with zero velocity.
/// </summary>
public void enable(Vector3 position, GameObject car,Vector3 rotation){
	car.SetActive (true);
	number_enabled_car++;
	number_to_enable++;
	if (number_to_enable == free_cars.Length) {
		number_to_enable = 0;
	}
	
		// Texture comes from randoms[i2 - 1], the entry playing used for the z offset; right after
		// the wrap, i2 is 0 and texture 1 is used. A value of 4 keeps the current texture.
		if (car.name == "hummer(Clone)") {
			int a = 1;
			Transform hummer_body = car.transform.FindChild ("body");
			Renderer renderer = hummer_body.GetComponent<Renderer> ();
			if (i2 != 0) {
				a = randoms [i2 - 1];
			}
			if (a == 1) {
				renderer.material.mainTexture = hummer_texture1;
			}
			if (a == 2) {
				renderer.material.mainTexture = hummer_texture2;
			}
			if (a == 3) {
				renderer.material.mainTexture = hummer_texture3;
			}
		}

		// Truck_mat is one shared Material, so this colour reaches every renderer using it. It
		// defaults to red; values 1 to 4 give white, gray, red and blue.
		if (car.name == "Truck") {
			int a = 1;
			Truck_mat.color = Color.red;
			if (i2 != 0) {

				a = randoms [i2 - 1];
			}

			if (a == 1) {
					Truck_mat.color = Color.white;
			}
			if (a == 2) {
				Truck_mat.color = Color.gray;
			}
			if (a == 3) {
				Truck_mat.color = Color.red;
			}
			if (a == 4) {
				Truck_mat.color =Color.blue;
			}
		}

		// Cycles colour indices 0 to 6, so colors needs at least seven entries; changing the
		// material itself also recolours any active car sharing it.
		if (car.GetComponent<spcification>().car_mat) {
			if(random_color_counter>=7){

				random_color_counter=0;
			}
			car.GetComponent<spcification> ().car_mat.color = colors [random_color_counter];
			random_color_counter++;
		}

	

	// Clears change_row, which the horn sensor sets, so a re-enabled car starts with no pending
	// lane change.
	car.GetComponent<MouseCarController> ().isChanged = false;
	car.GetComponent<MouseCarController> ().change_row = false;
	car.GetComponent<MouseCarController> ().isEnabled = true;
	car.GetComponent<Rigidbody> ().isKinematic = false;

	car.transform.position = position;
	car.transform.eulerAngles = rotation;
	car.GetComponent<Rigidbody>().velocity=Vector3.zero;
	car.GetComponent<Rigidbody>().angularVelocity =Vector3.zero;
	car.transform.GetComponent<CarDynamics> ().SetController ("mouse");

}


/// <summary>
/// Second pass: number_car restarts at 0, so index k again maps to prefab k + 1, and only slots the
/// first pass left null get a car.
/// </summary>
public void create_remaining_cars(){
	number_car = 0;

	// The loop uses the number field, which create_car copies into each car's controllers as its
	// index.
	for (number=0; number <number_off_all_car; number++) {

		GameObject temp_car = create_car(new Vector3(-50,number*5,-1000),new Vector3(0,0,0),"d1");
		if (temp_car) {
			free_cars [number] = temp_car;
			cars[number] = free_cars[number];
			temp_car.GetComponent<MouseCarController> ().d1 = d1;
			temp_car.GetComponent<MouseCarController> ().d2 = d2;
			temp_car.GetComponent<MouseCarController> ().d3 = d3;
			temp_car.GetComponent<MouseCarController> ().d4 = d4;
			// Replaces the Car tag from create_car; triger only reacts to parents tagged bot_car.
			temp_car.tag = "bot_car";
			// The length of the child named Collider; playing spaces its occupancy spheres by half
			// of this value.
			GameObject inicial_Collider = cars[number].transform.FindChild("Collider").gameObject;
			float z = inicial_Collider.GetComponent<Collider>().bounds.size.z;
			temp_car.GetComponent<MouseCarController>().z_size = z;
			to_disable = number;
			max_car++;
			
		}
		
	}
	remaining_created = true;
}
/// <summary>
/// First pass, from Awake: allocates the shown-car array and both pool arrays, fills the slots
/// whose prefab belongs to this pass, and resets the randoms walk.
/// </summary>
public void create_all_cars(){
	gameObject.GetComponent<game_controller>().car_to_show_number = new GameObject[car_to_show_length];
	i3 = 0;
	position_to_Create = new Vector3 (3.0f,0.59f,0f);

	free_cars = new GameObject[number_off_all_car];
	cars = new GameObject[number_off_all_car];
	for (number=0; number < number_off_all_car; number++) {
		free_cars[number] = create_car(new Vector3(-50,number*5,-1000),new Vector3(0,0,0),"d1");
		cars [number] = free_cars [number];

		if (cars [number]) {
			cars[number].GetComponent<MouseCarController> ().d1 = d1;
			cars[number].GetComponent<MouseCarController> ().d2 = d2;
			cars[number].GetComponent<MouseCarController> ().d3 = d3;
			cars[number].GetComponent<MouseCarController> ().d4 = d4;

			cars[number].tag = "bot_car";
			GameObject inicial_Collider = cars[number].transform.FindChild("Collider").gameObject;
			float z = inicial_Collider.GetComponent<Collider>().bounds.size.z;
			cars[number].GetComponent<MouseCarController>().z_size = z;
			to_disable = number;
			max_car++;
		}
			
		

	}
	size_of_free_cars = free_cars.Length-1;
	current_cars = 0;
	i2 = 0;

	length = free_cars.Length;


}


/// <summary>
/// Physics.CheckSphere with no mask tests colliders on every layer.
/// </summary>
bool checkRow(float x,float y,float z,float radious){
	return Physics.CheckSphere(new Vector3(x,y,z),radious);
}

	/// <summary>
	/// Instantiates the next prefab as a parked, kinematic AI car, or returns null when that prefab
	/// belongs to the other pass.
	/// </summary>
	GameObject create_car(Vector3 pos_car, Vector3 rotation,string d){

		// Prefab numbers cycle from 1 to number_off_all_car, and the table below names numbers 1
		// to 24.
		number_car++;
		if (number_car > number_off_all_car) {
			number_car = 1;

		}

		mini = null;
		bool showable = false;
		bool isTruck = false;
		string car_name = string.Empty;
		bool isNPC = false;

		if (number_car == 1) {
			car_name = "hummer";
		}
		if (number_car == 2) {
			car_name = "porshe";
		}
		if (number_car == 3) {
			car_name = "camry";
			showable = true;
		}
		if (number_car == 4) {
			car_name = "golf2";
			showable = true;
		}
		if (number_car == 5) {
			car_name = "bus";
			isNPC = true;
		}
		if (number_car == 6) {
			car_name = "civic";
			showable = true;
		}
		if (number_car == 7) {
			car_name = "ford";
		}
		if (number_car == 8) {
			car_name = "iveco";
			isNPC = true;
		}
		if (number_car == 9) {
			car_name = "iveco";
			isTruck = true;
			isNPC = true;
		}
		if (number_car == 10) {
			car_name = "Nissan R34_2";
			showable = true;
		}
		if (number_car == 11) {
			car_name = "vw";
			isTruck = true;
		}
		if (number_car == 12) {
			car_name = "Z4";
			showable = true;
		}
		if (number_car == 13) {
			car_name = "gs";
			showable = true;
		}
		if (number_car == 14) {
			car_name = "m5";
			showable = true;
		}
		if (number_car == 15) {
			car_name = "e63";
			showable = true;
		}
		if (number_car == 16) {
			car_name = "rav4";
			isTruck = true;
		}
		if (number_car == 17) {
			car_name = "ford2";
		}
		if (number_car == 18) {
			car_name = "rover";
			showable = true;
		}
		if (number_car == 19) {
			car_name = "old_car";
		}
		if (number_car == 20) {
			car_name = "X5";
			showable = true;
		}
		if (number_car == 21) {
			car_name = "bus";
			isNPC = true;
		}
		if (number_car == 22) {
			car_name = "van3";
			isTruck = true;
		}
		if (number_car == 23) {
			car_name = "corvette";
			showable = true;
		}
		if (number_car == 24) {
			car_name = "G";
			showable = true;
		}
		if (number_car == 25) {
		}

		if (create_only_cars_to_play) {
			if (showable) {
				mini = (GameObject)Instantiate (Resources.Load (car_name));
				gameObject.GetComponent<game_controller> ().car_to_show_number [showing_car_counter] = mini;
				showing_car_counter ++;
			
				// Shown car n, counted after the increment: to_add = 55 + n, rear side grip and
				// braking = 0.3n + 1.6, front forward grip = 0.3n + 2. For example, n = 3 gives
				// 2.5 and 2.9.
				mini.GetComponent<spcification> ().to_add = 55 + showing_car_counter;
				mini.GetComponent<Axles> ().frontAxle.sidewaysGripFactor = 2.5f;
				mini.GetComponent<Axles> ().rearAxle.sidewaysGripFactor = 3f * showing_car_counter * 0.1f + 1.6f;
				mini.GetComponent<Axles> ().frontAxle.forwardGripFactor = 3 * showing_car_counter * 0.1f + 2f;
				mini.GetComponent<Axles> ().rearAxle.forwardGripFactor = 3 * showing_car_counter * 0.1f + 1.6f;
				mini.GetComponent<Axles> ().rearAxle.brakeFrictionTorque = 3600f;
				mini.GetComponent<Axles> ().frontAxle.brakeFrictionTorque = 3600f;
				mini.GetComponent<spcification> ().braking = 3 * showing_car_counter * 0.1f + 1.6f;
				mini.GetComponent<MobileCarController> ().steerTime = 0.01f;
				mini.GetComponent<Drivetrain> ().gearRatios [0] =0;
			} else if (isTruck) {
				mini = (GameObject)Instantiate (Resources.Load (car_name));
			} else {
					return null;
				}
			} else {
				if (!showable && !isTruck) {
					mini = (GameObject)Instantiate (Resources.Load (car_name));
				} else {
					return null;
				}
			}

		// Common set-up: the car stays kinematic with its AI off until enable.
		mini.GetComponent<spcification>().car_number = number_car;
		i++;
		prev_random = number_car;

		if(isNPC){
			mini.GetComponent<MouseCarController>().do_not_change = true;
		}

		mini.transform.localEulerAngles = rotation;


		mini.GetComponent<MouseCarController>().target_1 =  target1;
		mini.GetComponent<MouseCarController>().line= 1;
		mini.GetComponent<Drivetrain>().canStall = false;
		mini.transform.position = pos_car;
		mini.GetComponent<MouseCarController>().mini = mc;
		mini.GetComponent<MouseCarController>().isComp = true;
		
		mini.GetComponent<Rigidbody>().isKinematic = true;
		
		mini.transform.tag = "Car";
		mini.GetComponent<CarDynamics>().SetController("mouse");
		mini.GetComponent<SoundController>().engineThrottleVolume = 0.5f;
		mini.GetComponent<SoundController>().engineNoThrottleVolume = 0.5f;


		mini.GetComponent<SoundController>().ABSTrigger = null;
		mini.GetComponent<SoundController>().shiftTrigger = null;
		mini.AddComponent<controllerBotCar>().enabled=true;
		mini.GetComponent<controllerBotCar>().number = number;
		mini.GetComponent<MouseCarController>().number = number;
		mini.GetComponent<MobileCarController>().number = number;
		mini.GetComponent<MouseCarController>().car = car;

		mini.GetComponent<MouseCarController>().isEnabled=false;


		return mini;
	}
}
