using UnityEngine;
using UnityEngine.UI;

public class LevelComplete_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Tests expect this hidden once the remove-ads purchase is paid.
    /// </summary>
    public Button _removeAds;
}
