using UnityEngine;

/// <summary>
/// One battlefield arena: where its poison gas sits and where the blue and red sides respawn.
/// </summary>
public class BattleArea : MonoBehaviour
{
    public Transform poisonGas;
    public Transform blue;
    public Transform red;
}
