using UnityEngine;

public class AircraftControllerManager_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Scenes sets this to an empty child object.
    /// </summary>
    public GameObject _jetModel;
}
