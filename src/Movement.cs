/*
 * Moves its object along world z at speed units per second, scaled by a multiplier that Pause sets
 * to 0; the multiplier stays 0 until Start sets it.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float speed;
    private float preSpeed;
    private float multiple;


    void Start()
    {
        multiple = 1f;
    }
    private void Resume()
    {
        multiple = 1f;
    }

    public void Pause()
    {
        multiple = 0f;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
   
       
    }

    // Update is called once per frame
    void Update()
    {
        // At speed 6 and 60 frames per second, each frame adds 0.1 to z.
        transform.position += new Vector3(0, 0, speed * Time.deltaTime*multiple);
    }
}
