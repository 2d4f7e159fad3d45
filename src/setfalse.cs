using UnityEngine;

public class setfalse : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (ApplicationModel.level == 1)
        {
            foreach (Transform child in transform) child.gameObject.SetActive(false);
        }
        else
        {
            foreach (Transform child in transform) child.gameObject.SetActive(true);
        }
    }
}
