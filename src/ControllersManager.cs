/*
 * Switches the scene between a helicopter controller and an aircraft controller by activating one
 * child object and deactivating the other. It then points the minimap and compass at the active
 * vehicle's model and asks the UI controller to switch its controller UI. The three controller
 * references are resolved lazily on first use. The UI controller comes from a scene-wide search.
 * The helicopter and aircraft presenters use their inspector assignment if one is set, and
 * otherwise come from this object's children.
 */
using UnityEngine;

public class ControllersManager : MonoBehaviour {

    private _UIController _uiController;
    /// <summary>
    /// Looks up the UI controller once, on first access when IsNull reports the cached field unset,
    /// and reuses the cached reference after that.
    /// </summary>
    public _UIController mUIController {
        get {
            if (_uiController.IsNull()) {
                _uiController = FindObjectOfType<_UIController>();
            }
            return _uiController;
        }
    }

    [SerializeField] private HelicopterControllerManager_ViewPresenter _helicopterController;
    /// <summary>
    /// Falls back to GetComponentInChildren, which only finds components on active objects. If this
    /// presenter is inactive before its first lookup and was not assigned in the inspector, the
    /// property returns null.
    /// </summary>
    public HelicopterControllerManager_ViewPresenter mHelicopterController {
        get {
            if(_helicopterController == null) {
                _helicopterController = transform.GetComponentInChildren<HelicopterControllerManager_ViewPresenter>();
            }
            return _helicopterController;
        }
    }

    [SerializeField] private AircraftControllerManager_ViewPresenter _aircraftController;
    public AircraftControllerManager_ViewPresenter mAircraftController {
        get {
            if (_aircraftController.IsNull()) {
                _aircraftController = transform.GetComponentInChildren<AircraftControllerManager_ViewPresenter>();
            }
            return _aircraftController;
        }
    }

    public bl_MiniMap minimaptarget;
    public bl_MMCompass minicomtarget;
    
    public void Activate_Controller(eControllerType controller) {

        Debug.Log("Activate controller called: Activating - " + controller.ToString());

        if(controller ==  eControllerType.Aircraft) {

            Debug.Log("Inside fighter plane");
            
            mHelicopterController.gameObject.SetActive(false);
                mAircraftController.gameObject.SetActive(true);

            // Retargeting needs both the minimap and the compass assigned. If either is missing,
            // the activation above still happens but neither target changes.
            if(minimaptarget && minicomtarget) {
                minimaptarget.m_Target = mAircraftController._jetModel;
                minicomtarget.Target = mAircraftController._jetModel.transform;
            }
        }

        else if(controller == eControllerType.Helicopter) {

            Debug.Log("Inside helicopter controller");

            mHelicopterController.gameObject.SetActive(true);
                mAircraftController.gameObject.SetActive(false);

            if (minimaptarget && minicomtarget) {
                minimaptarget.m_Target = mHelicopterController._helicopterModel;
                minicomtarget.Target = mHelicopterController._helicopterModel.transform;
            }
        }

        // Runs for every controller value, including values other than the two handled above,
        // where nothing is toggled.
        mUIController.Switch_Controllers_UI();
    }


}
