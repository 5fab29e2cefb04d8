using UnityEngine;

/// <summary>
/// Marks a unit the player can drive.
/// </summary>
public class ComponentVehicler : MonoBehaviour
{
}
