/*
 * Plain data holder pairing a level id with the names of its sliceable items.
 */
using UnityEngine;

public class GameCPData
{
    public int id;
    public string[] slicable_name;
}
