using UnityEngine;

public class _GameplayManager : MonoBehaviour
{
    /// <summary>
    /// Scenes leaves this at its default, Aircraft.
    /// </summary>
    public eControllerType SelectedController;
}
