using UnityEngine;
[System.Serializable]
public class PlayerProperties : MonoBehaviour
{
    public GameObject GunTT;
    public GameObject GunMachine;
    public GameObject RL;
    public int playerHealth;
    public virtual void loadPlayerProperties()
    {
        // Full health is 3000: the figure that the health pickup restores and the health bar
        // counts from.
        playerHealth = 3000;
    }
}
