using UnityEngine;

public class Test : MonoBehaviour
{

    Vector3 pos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        pos = Input.mousePosition;

        // Converts to viewport 0..1; for example (960, 540) on a 1920×1080 screen gives (0.5,
        // 0.5), and clamping pins the point to the edge when the mouse leaves the screen.
        pos.x = Mathf.Clamp01(pos.x / Screen.width);
        pos.y = Mathf.Clamp01(pos.y / Screen.height);

        pos.z = 0;

        // Camera.main needs a camera tagged MainCamera.
        transform.position = Camera.main.ViewportToWorldPoint(pos);
    }
}
