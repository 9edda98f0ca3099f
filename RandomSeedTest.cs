/*
 * Seeds Unity's random generator with 255 and logs two draws between 1 and 99, so the logged
 * values match on every run.
 */
using UnityEngine;

public class RandomSeedTest : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        UnityEngine.Random.InitState(255);
        PrintRandom("Step 1");

        PrintRandom("Step 2");

        // Reseeding at the end makes any later draws start the seed-255 sequence again.
        UnityEngine.Random.InitState(255);
    }

    void PrintRandom(string label)
    {
        Debug.Log(string.Format("{0} - RandomValue {1}", label, Random.Range(1, 100)));
    }
}
