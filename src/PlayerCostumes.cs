using UnityEngine;

/// <summary>
/// Lives on "Player": shows the hat and the costume that GameMaster.currentHat and currentCostume
/// select.
/// </summary>
public class PlayerCostumes : MonoBehaviour
{
    public GameObject[] hats;
    public GameObject[] costumes;

    void Start()
    {
        ChangeHat();
        ChangeCostume();
    }

    public void ChangeHat()
    {
        for (int i = 0; i < hats.Length; i++)
        {
            hats[i].SetActive(i == GameMaster.currentHat);
        }
    }

    public void ChangeCostume()
    {
        for (int i = 0; i < costumes.Length; i++)
        {
            costumes[i].SetActive(i == GameMaster.currentCostume);
        }
    }
}
