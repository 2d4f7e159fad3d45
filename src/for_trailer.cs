using UnityEngine;

/// <summary>
/// Marks the truck that pulls a trailer; newcolide2 only looks it up.
/// </summary>
public class for_trailer : MonoBehaviour {
}
