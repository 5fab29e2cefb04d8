using UnityEngine;

/// <summary>
/// Level timer label of the battle screen. The battle screen finds it and hides its background in
/// endless levels; it calls nothing on it.
/// </summary>
public class TimeCount : MonoBehaviour
{
}
