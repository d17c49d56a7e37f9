using UnityEngine;

public class Heli_Panel_ViewPresenter : MonoBehaviour
{
    /// <summary>
    /// Scenes creates this inactive.
    /// </summary>
    public GameObject Weapon_canvas;
}
