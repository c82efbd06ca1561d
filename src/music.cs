using UnityEngine;

/// <summary>
/// Marks the background-music object; GecisMuzikKapat finds it and turns it and its AudioSource
/// off or on.
/// </summary>
public class music : MonoBehaviour {
}
