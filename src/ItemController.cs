/*
 * Holds serialized references to a PageView and an AssetsManager; no behaviour.
 */
using UnityEngine;

public class ItemController : MonoBehaviour {

    [SerializeField]
    PageView pageView;
   [SerializeField]
    AssetsManager assetsManager;

}
