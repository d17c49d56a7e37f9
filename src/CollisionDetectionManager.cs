/*
 * Tracks collision damage for a vehicle tagged Truck or Bus and offers helpers for checkpoints.
 * Contact with any object not tagged Street plays a sound, takes 15 from a life of 100, and raises
 * the level-failed event once life reaches zero. The isHit flag ignores further contacts until
 * CollisionTimer clears it 4 seconds later. Trigger entry caches the scene's Checkpoint, and the
 * Timer coroutine waits and then, in mode 0, re-enables the UI and updates the given checkpoint.
 */
using UnityEngine;
using System.Collections;
using HWRWeaponSystem;
using DG.Tweening;

public class CollisionDetectionManager : MonoBehaviour
{
    private _GameManager _gameManager;
    private _GameplayManager _gameplayManager;
    private _UIController _uiController;
    private bool _levelPassed;

    /// <summary>
    /// Lazy lookup: searches the scene on first use and reuses the cached reference afterwards.
    /// </summary>
    public _GameManager mGameManager
    {
        get
        {
            if (_gameManager == null)
            {
                _gameManager = FindObjectOfType<_GameManager>();
            }

            return _gameManager;
        }
    }

    private _GameplayManager mGameplayManager
    {
        get
        {
            if (_gameplayManager.IsNull())
            {
                _gameplayManager = FindObjectOfType<_GameplayManager>();
            }

            return _gameplayManager;
        }
    }

    /// <summary>
    /// Taken from the game manager rather than found by a scene search, so it depends on
    /// mGameManager resolving first.
    /// </summary>
    public _UIController mUIController
    {
        get
        {
            if (_uiController.IsNull())
            {
                _uiController = mGameManager.mUIController;
            }

            return _uiController;
        }
    }

    /// <summary>
    /// Reset on every enable, so a re-enabled vehicle starts again as not passed.
    /// </summary>
    private void OnEnable()
    {
        _levelPassed = false;
    }

    private void Start()
    {
        isHit = false;
    }

    private void OnTriggerEnter(Collider coll)
    {
        // Caches the first Checkpoint the scene search returns. This runs on every trigger entry,
        // whatever the other collider is.
        _checkpoint = FindObjectOfType<Checkpoint>();
        Debug.Log("Gameobject: " + coll.gameObject.name + " | Tag: " + coll.tag);
    }

    public Animator _elevatorBusRoofAnimator;
    public void Checkpoint_Achieved(Checkpoint _checkpointLocal)
    {
        _checkpointLocal.Update_Checkpoint();
    }

    void Show_Objective_Panel(string objective)
    {
        Debug.Log("Showing objective panel from Collision Detection Manager");
    }

    /// <summary>
    /// After the delay, mode selects the action and only 0 acts. That case reads fields of _chkpnt,
    /// so it needs a checkpoint even though the parameter defaults to null.
    /// </summary>
    IEnumerator Timer(float time, int mode, Checkpoint _chkpnt = null)
    {
        Debug.Log("Timer Coroutine called");

        yield return new WaitForSeconds(time);

        switch (mode)
        {
            case 0:
                {
                    Debug.Log("Case 0");
                    if (_chkpnt.waypoint_position)
                    {
                        _chkpnt.Checkpoint_Objectives_GO.SetActive(false);
                    }

                    // The UI object is switched back on before the checkpoint updates.
                    mUIController.gameObject.SetActive(true);
                    Checkpoint_Achieved(_chkpnt);
                }
                break;

            default:
                break;
        }
    }

    public AudioClip _collisionSound;
    public AudioSource _audioSource;
    bool isHit;
    public Checkpoint _checkpoint;
    private float _vehicleLife = 100;

    /// <summary>
    /// Example: life starts at 100 and loses 15 per counted hit: 85, 70, 55, 40, 25, 10, then -5.
    /// The seventh counted hit is the first at or below zero and raises OnLevelFailed.
    /// </summary>
    void OnCollisionEnter(Collision coll)
    {
        if (isHit == false)
        {
            Debug.Log("Hit: " + isHit);
            if (this.gameObject.CompareTag("Truck") || this.gameObject.CompareTag("Bus"))
            {
                if (coll.gameObject.tag != "Street")
                {
                    // Set before scheduling the reset, so contacts within the next 4 seconds skip
                    // the sound and the damage.
                    isHit = true;
                    _audioSource.PlayOneShot(_collisionSound);
                    Invoke("CollisionTimer", 4f);
                    _vehicleLife -= 15;
                    if (_vehicleLife <= 0)
                    {
                        _EventManager.OnLevelFailed();
                    }
                }
            }
        }
    }

    void CollisionTimer()
    {
        isHit = false;
    }
}
