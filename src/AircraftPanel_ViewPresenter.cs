using UnityEngine;

/// <summary>
/// Scenes leaves this panel in place rather than parking it away.
/// </summary>
public class AircraftPanel_ViewPresenter : MonoBehaviour
{
}
