/*
 * Marks a GameObject with a public flag that records whether it has been cut.
 */
using UnityEngine;

public class Slice : MonoBehaviour
{
    public bool isCutted;
}
