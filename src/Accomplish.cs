/*
 * Shows or hides the child "isAcc", found once in Awake; passing true shows it.
 */
using UnityEngine;
public class Accomplish : MonoBehaviour
{
    private GameObject isAcc;

    void Awake()
    {
        isAcc = transform.Find("isAcc").gameObject;
    }
    
    public void HideAcc(bool isHide)
    {
        
        isAcc.SetActive(isHide);
    }
}
