using UnityEngine;

/// <summary>
/// Marker of the poison gas safe point; PoisonGas moves its transform to the gas centre.
/// </summary>
public class SafePoint : MonoBehaviour
{
}
