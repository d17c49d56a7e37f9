using UnityEngine;

/// <summary>
/// Scenes parks this at the away position when the scene starts.
/// </summary>
public class PausePanel_ViewPresenter : MonoBehaviour
{
}
