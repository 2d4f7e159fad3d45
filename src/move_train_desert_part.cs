using UnityEngine;

public class move_train_desert_part : MonoBehaviour
{

    //object that need to be repositioned on the train, starting at the same place (init_place) and ending somewhere else (end)

    public GameObject init_place;
    public GameObject end;

    // Use this for initialization
    void Start()
    {

    }

    //update the position
    void Update()
    {
        transform.Translate(new Vector3(0, -1, 0) * Time.deltaTime * 35.00f);
    }

    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == end)
        {
            Vector3 temp = transform.position;
            temp.x = init_place.transform.position.x;
            temp.z = init_place.transform.position.z;
            transform.position = temp;
        }
    }
}
