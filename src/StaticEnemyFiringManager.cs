/*
 * Aims a stationary enemy's cannon at its target every physics step and fires its weapon on a
 * repeating schedule. The schedule starts when OnEnemyTargetLocated reports true and stops when it
 * reports false or when Stop_Shooting is called.
 */
using System;
using HWRWeaponSystem;
using UnityEngine;



    public class StaticEnemyFiringManager : MonoBehaviour
    {
    #region ATTRIBUTES
    public GameObject _target;
    public Transform _canonPivot;
    public WeaponController _weaponController;
    public eEnemyTypes _enemyType;
    public float _startingDelay = 2f;
    public float _shootingMinRange = 2f;
    public float _shootingMaxRange = 4f;
    
    #endregion

    #region NATIVE_METHODS
    void Start()
    {

    }

    private void OnEnable()
    {
        _EventManager.OnEnemyTargetLocated += WeaponShooting;
    }
    /// <summary>
    /// Unsubscribing here keeps a disabled turret from starting Shoot schedules.
    /// </summary>
    private void OnDisable()
    {
        _EventManager.OnEnemyTargetLocated -= WeaponShooting;
    }
    void FixedUpdate()
    {
        if (_target!=null && _canonPivot!=null)
        {
            _canonPivot.LookAt(_target.transform.position);
        }
    }
    #endregion

    void WeaponShooting(bool _targetLocated)
    {
        if (_targetLocated)
        {
            // The interval is drawn once per call and then stays fixed; with a range of 2 to 4 it
            // might be 3.1 s for every shot.
            InvokeRepeating("Shoot", _startingDelay, UnityEngine.Random.Range(_shootingMinRange, _shootingMaxRange));
            
        }
        else
        {
            _target = null;
            CancelInvoke("Shoot");
        }
    }

    void Shoot()
    {
        _weaponController.LaunchWeapon();
    }



    public void Stop_Shooting()
    {
        CancelInvoke("Shoot");
    }
}
