using UnityEngine;

/// <summary>
/// Starts parked away. Tests expect it shown on every third win until a rating is stored.
/// </summary>
public class RateUsPanel_ViewPresenter : MonoBehaviour
{
}
