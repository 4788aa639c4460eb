/*
 * Shows either its Acquire or its UnAcquire child object, according to isAcquire.
 */
using UnityEngine;
using DG.Tweening;

public class Prize : MonoBehaviour
{
    GameObject Acquire, UnAcquire;
    public bool isAcquire { get; set; } = false;//控制是否可以领取

    private void Awake()
    {
        // Both children must sit directly under this transform; otherwise Find returns null and
        // reading .gameObject throws.
        Acquire = transform.Find("Acquire").gameObject;
        UnAcquire = transform.Find("UnAcquire").gameObject;
    }

    /// <summary>
    /// Call this after changing isAcquire, because setting the property alone does not update which
    /// child is shown.
    /// </summary>
    public void CurrentAcquire()
    {
        if(!isAcquire)
        {
            UnAcquire.SetActive(true);
            Acquire.SetActive(false);
        }
        else
        {
            UnAcquire.SetActive(false);
            Acquire.SetActive(true);
        }
        
    }
}
