using UnityEngine;
using UnityEngine.UI;

public class MainMenuViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Tests expect this hidden once the remove-ads purchase is paid.
    /// </summary>
    public Button _removeAds;
}
