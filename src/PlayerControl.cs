using UnityEngine;

/// <summary>
/// Lives on "Player": the fireball ammo and the way the player faces.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static int fbAmmo;
    public bool facingRight = true;
}
