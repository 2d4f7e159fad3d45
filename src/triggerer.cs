/*
 * Empty component: Start, Update and OnTriggerEnter do nothing.
 */
using UnityEngine;

public class triggerer : MonoBehaviour {

	
	void Start () {
	
	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
	}
}
