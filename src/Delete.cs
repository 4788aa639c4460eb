/*
 * Trigger volume: a slice decrements its parent InitCuttable's count, and anything not named Board
 * is destroyed.
 */
using UnityEngine;

public class Delete : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "slices")
        {
            other.transform.parent.GetComponent<InitCuttable>().SubChildCount();
        }
        else if(other.name!="Board")
        {
            Destroy(other.gameObject);
        }
    }
}
