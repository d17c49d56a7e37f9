using UnityEngine;
using UnityEngine.UI;

public class MainUI_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Scenes makes both texts children of this panel.
    /// </summary>
    public Text Timer_Text;
    public Text LevelText;
}
