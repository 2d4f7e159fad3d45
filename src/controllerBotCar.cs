using UnityEngine;

/// <summary>
/// On every traffic car. While its car is inside one of the destroyers that game_controller keeps
/// behind and ahead of the player, it asks traffic_car to park the car; traffic_car takes one such
/// request a frame, so a car whose request was overwritten asks again in the next step.
/// </summary>
public class controllerBotCar : MonoBehaviour {

	public int number;

	void OnTriggerStay(Collider other){
		if (other.gameObject.name == "destroyer" || other.gameObject.name == "destroyer2") {
			traffic_car.car_to_disable = gameObject;
			traffic_car.isDisable = true;
		}
	}
}
