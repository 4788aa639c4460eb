using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Only holds the Prize slots set in the Inspector; Start and Update do nothing.
/// </summary>
public class PrizeBoxGet : MonoBehaviour
{
    public Prize[] prizes;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
