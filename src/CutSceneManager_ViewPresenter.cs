using UnityEngine;

/// <summary>
/// Holds the level's cutscene, under the Level.
/// </summary>
public class CutSceneManager_ViewPresenter : MonoBehaviour
{
}
