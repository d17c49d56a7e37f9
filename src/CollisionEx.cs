using UnityEngine;

/// <summary>
/// Marks the player object; radio calls play through its AudioSource.
/// </summary>
public class CollisionEx : MonoBehaviour
{
}
