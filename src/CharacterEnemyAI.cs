/*
 * Holds only a static flag, shared by every instance, that tests set.
 */
using UnityEngine;
[System.Serializable]
public class CharacterEnemyAI : MonoBehaviour
{
    [System.NonSerialized]
    public static bool isCheckPointsClear;
}
