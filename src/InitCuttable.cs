/*
 * Turns a food object into cuttable pieces. It hides the parent mesh and gives each child a convex
 * MeshCollider, the slices tag, a kinematic Rigidbody and a Slice component. It then counts the
 * children down and destroys the parent once none remain.
 */
using UnityEngine;

public class InitCuttable : MonoBehaviour
{

    private int surplusChild = 0;    // 当前剩余未切的 child 数量

    void Start()
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        mr.enabled = false;
        // The count is taken from the children present at Start. Each SubChildCount or SubChild
        // call removes one.
        surplusChild = transform.childCount;

        foreach (Transform child in transform)
        {

            child.gameObject.AddComponent<MeshCollider>().convex = true;
            child.gameObject.tag = "slices";
            Rigidbody rb = child.gameObject.AddComponent<Rigidbody>();
            rb.isKinematic = true;
            // Kinematic until something else changes it, so the pieces stay in place until cut.
            rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;   //让销毁的物体碰撞力度不是很差
            child.gameObject.AddComponent<Slice>();
        }
    }

    public void SubChildCount()
    {
        surplusChild--;
        if (surplusChild <= 0)
            Destroy(gameObject);
    }

    public void SubChild(GameObject child)
    {
        // Unlike SubChildCount, this also destroys the child it is given.
        surplusChild--;
        Destroy(child);
        if (surplusChild <= 0)
            Destroy(gameObject);
    }
}
