/*
 * Horn sensor: each frame it moves 8 units ahead of ApplicationModel.car on z; while the horn flag
 * is set, it sets change_row on every bot_car whose collider is inside it.
 */
using UnityEngine;

public class triger : MonoBehaviour {

	public GameObject gos;
	private int i;
	public string street;
	private string str1;
	private string str2;
	private string str3;
	private GameObject parent;
	// Use this for initialization
	void Start () 
	{
		i = 0;
		parent = gameObject;
	}

	// Update is called once per frame
	void Update () {
		if (ApplicationModel.car) {
			Vector3 pos = ApplicationModel.car.transform.position;
			pos.z = pos.z +8f;
			transform.position = pos;
		}
	}

	void OnTriggerStay(Collider other){

		if(ApplicationModel.horn){
		if(other.gameObject.transform.parent && other.gameObject.transform.parent.tag == "bot_car"){
			other.gameObject.transform.parent.GetComponent<MouseCarController>().change_row = true;
			}
		}

	}
}
