using UnityEngine;

/// <summary>
/// The traffic bot driver. While enabled it holds a steady traffic speed and steers into the lane of
/// target_1, the lane marker that traffic_car keeps ahead of or behind the player. Asked to change
/// lanes (change_row, set by the horn sensor), it takes the other lane of its direction once.
/// </summary>
public class MouseCarController : CarController
{
	public Transform target_1;
	public Transform target_2;
	public bool isEnabled;
	public bool isChanged;
	public bool change_row;
	public GameObject d1;
	public GameObject d2;
	public GameObject d3;
	public GameObject d4;
	public float z_size;
	public bool do_not_change;
	public int line;
	public Transform mini;
	public bool isComp;
	public int number;
	public GameObject car;

	// About 60 km/h, slower than any of the player's cars.
	const float traffic_speed = 16.7f;
	// How far ahead along its heading the car aims at its lane.
	const float look_ahead = 15f;

	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
	{
		throttleInput = 0f;
		brakeInput = 0f;
		steerInput = 0f;
		handbrakeInput = 0f;
		clutchInput = 0f;
		startEngineInput = false;
		targetGear = drivetrain.gear;
		if (change_row && !do_not_change && !isChanged && target_1 != null)
		{
			// The other lane of the same direction: d1 and d2 go one way, d3 and d4 the other.
			if (target_1 == d1.transform) target_1 = d2.transform;
			else if (target_1 == d2.transform) target_1 = d1.transform;
			else if (target_1 == d3.transform) target_1 = d4.transform;
			else if (target_1 == d4.transform) target_1 = d3.transform;
			isChanged = true;
		}
		if (!isEnabled || target_1 == null)
		{
			return;
		}
		Vector3 aim = transform.position + transform.forward * look_ahead;
		aim.x = target_1.position.x;
		Vector3 local = transform.InverseTransformPoint(aim);
		steerInput = Mathf.Clamp(Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg / 30f, -1f, 1f);
		if (drivetrain.velo < traffic_speed)
		{
			throttleInput = 1f;
		}
	}
}
