using UnityEngine;

public class HelicopterControllerManager_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Scenes sets this to an empty child object.
    /// </summary>
    public GameObject _helicopterModel;
}
