using UnityEngine;

/// <summary>
/// Lives on "Player": up to three hearts of health, carried to the next stage through PlayerPrefs.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
    public static bool isAlive;
    public int maxHealth = 3;
    public int health;

    void Awake()
    {
        isAlive = true;
        health = PlayerPrefs.GetInt("Health");
        // A stage never starts dead: no saved health means full health.
        if (health <= 0)
        {
            health = maxHealth;
        }
    }

    public void HealthUp()
    {
        if (health < maxHealth)
        {
            health += 1;
        }
    }

    public void SaveHealth()
    {
        PlayerPrefs.SetInt("Health", health);
    }

    public void Respawn()
    {
        health = maxHealth;
        isAlive = true;
    }
}
