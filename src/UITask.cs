using UnityEngine;

/// <summary>
/// Task panel of the battle screen, slid in and out by its TweenPosition. The battle screen only
/// finds it and hides its parent in endless and boss levels.
/// </summary>
public class UITask : MonoBehaviour
{
}
