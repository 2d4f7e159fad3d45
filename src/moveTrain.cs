/*
 * Moves the object down its local y axis each frame and, on entering the end trigger, snaps its
 * world z back to init_place's z.
 */
using UnityEngine;

public class moveTrain : MonoBehaviour
{
    public GameObject init_place;
    public GameObject end;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so the speed stays at 30 units per second whatever the frame rate.
        transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * 30.00f);
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == end)
        {
            Vector3 temp = transform.position;
            // Only z resets; x and y keep their current values.
            temp.z = init_place.transform.position.z;
            transform.position = temp;
        }
    }
}
