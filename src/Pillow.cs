/*
 * Each frame until isOver is set, checks whether this object is less than 6 units ahead of "Knife"
 * along z; when it is, it pauses "Ground", calls the knife's Cut.Win and clears the pool.
 */
using UnityEngine;

public class Pillow : MonoBehaviour
{
    private bool isOver;
    public Transform knifeTF;
    public Movement movement;
    void Start()
    {
        knifeTF = GameObject.Find("Knife").transform;
        movement = GameObject.Find("Ground").GetComponent<Movement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isOver)
        {
            if (transform.position.z - knifeTF.position.z < 6)
            {
                isOver = true;
                movement.Pause();

                knifeTF.GetComponent<Cut>().Win();
                LHBaseMgr<LHPoolManager>.GetInstance().Clean();

            }
        }
    }
}
