using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanel_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// This panel starts parked away, and tests close it with OK_Objective_Panel.
    /// </summary>
    public Text objective_text;
}
