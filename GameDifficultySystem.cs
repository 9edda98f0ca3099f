/*
 * Holds one shared difficulty value. Reset sets it to 0, and the increase and reduce steps move it
 * by one and clamp it to -100..100, while SetDifficulty stores any value without clamping.
 */
using UnityEngine;

public class GameDifficultySystem : MonoBehaviour
{
    public static int difficulty;//深度： -100最浅  100最深

    public static void Reset()
    {
        difficulty = 0;
    }

    //深度加深
    public static void DifficultyIncrease()
    {
        difficulty += 1;
        if (difficulty > 100)
        {
            difficulty = 100;
        }
    }

    //深度变浅
    public static void DifficultyReduce()
    {
        difficulty -= 1;
        if (difficulty < -100)
        {
            difficulty = -100;
        }
    }

    public static void SetDifficulty(int _difficulty)
    {
        difficulty = _difficulty;
    }
}
