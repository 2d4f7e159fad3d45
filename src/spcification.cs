/*
 * Holds one car's tuning values; Start lowers the drivetrain downshift RPM to 3500, adds 60 to
 * max_speed, and stores bought cars in PlayerPrefs.
 */
using UnityEngine;

public class spcification : MonoBehaviour {

	public int car_number;
	public bool isBought;
	public Material car_mat;
	public int max_speed;
	public int steering;
	public float braking;
	public AudioClip engineThrottle;
	public AudioClip no_engineThrottle;
	public float to_add;

	public int price=5000;



	void Start () {
		GetComponent<Drivetrain>().shiftDownRPM = 3500;
		max_speed+=60;

		if (isBought) {
			PlayerPrefs.SetInt("car"+car_number, 1);
			
		}
		
	}
	

}
