/*
 * Holds only an enemy's health, which bullet hits lower.
 */
using UnityEngine;
[System.Serializable]
public class EnemyBulletRotate : MonoBehaviour
{
    public int health;
}
