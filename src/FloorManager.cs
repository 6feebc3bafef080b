using UnityEngine;

/// <summary>
/// The pools a LevelGenerator draws from, set in the Inspector: level pieces, the goal piece,
/// coins and blocks.
/// </summary>
public class FloorManager : MonoBehaviour
{
    public GameObject[] nextFloor;
    public GameObject goalBlock;
    public GameObject[] conCoins;
    public GameObject[] conBlocks;
}
