/*
 * Holds health for one enemy and turns its death into objective progress and a physical breakup.
 * Damage lowers health and, for helicopters, passes the remaining health to the particle manager.
 * At zero it stops firing, disables the weapon, removes the minimap item, untags the object,
 * counts the kill for the active level and asks the level to update. Death then chooses an effect
 * by enemy type: helicopters explode and tumble, and ships show their explosion and roll before
 * being destroyed after 12 s. Other types break apart under an explosion force and are destroyed
 * after 1.5 s. A falling helicopter that hits Ground shows its blast and is destroyed 2 s later.
 */
using UnityEngine;

public class EnemyDamageManager : MonoBehaviour
{
    private LevelManager_ViewPresenter _levelmanager;
    private _SoundManager _soundManager;

    [SerializeField]
    private float _health = 100f;
    public eEnemyTypes _enemyType;
    public ParticleSystem _explosionParticleSystem;
    public float _explosionForce = 40.0f;
    public float _explosionRadius = 3.0f;
    private AudioSource _audioSource;
    public Collider[] _gameobjectColliders;

    public LevelManager_ViewPresenter mLevelManager
    {
        get
        {
            if (_levelmanager.IsNull())
            {
                _levelmanager = FindObjectOfType<LevelManager_ViewPresenter>();
            }

            return _levelmanager;
        }
    }

    public float mHealth
    {
        get
        {
            return _health;
        }
    }

    public _SoundManager mSoundManager
    {
        get
        {
            if (_soundManager.IsNull())
            {
                _soundManager = FindObjectOfType<_SoundManager>();
            }

            return _soundManager;
        }
    }

    void Awake()
    {
        // Gathered in Awake so Death can reach every collider on this object and its children.
        // This replaces any inspector assignment.
        _gameobjectColliders = GetComponentsInChildren<Collider>();
    }

    void Start()
    {
        // A ship's explosion stays under the ship, hidden until death. Other types spawn a copy of
        // it instead.
        if (_enemyType == eEnemyTypes.Ship)
        {
            if (_explosionParticleSystem)
            {
                _explosionParticleSystem.gameObject.SetActive(false);
            }
        }

        // Death sounds play on the AudioSource of the first CollisionEx found, so Start expects
        // one in the scene.
        _audioSource = FindObjectOfType<CollisionEx>().gameObject.GetComponent<AudioSource>();
    }

    void Update()
    {
    }

    public void Damage(float amount)
    {
        Debug.Log("Damage called from ENEMY_DAMAGE_MANAGER");
        // Once health is at or below zero, later hits return here, so each enemy counts toward the
        // objective once.
        if (_health <= 0f)
        {
            return;
        }
        // Example: health 100 hit for 40 goes 60, 20, -20. The third hit runs the death block, and
        // a fourth stops at the guard above.
        _health -= amount;
        if (_enemyType == eEnemyTypes.helicopter)
        {
            GetComponent<HelicopterParticlesManager>().Play_ParticleSystem(_health);
        }

        if (_health <= 0f)
        {
            _audioSource.PlayOneShot(mSoundManager.Sfx_RadioCalls[1]);
            // These lines expect StaticEnemyFiringManager, WeaponController and bl_MiniMapItem on
            // this same object.
            GetComponent<StaticEnemyFiringManager>().Stop_Shooting();
            GetComponent<HWRWeaponSystem.WeaponController>().enabled = false;
            GetComponent<bl_MiniMapItem>().DestroyItem(true);
            this.gameObject.tag = "Untagged";
            // Five types increase a counter. Any other eEnemyTypes value still calls Update_Level,
            // without changing a count.
            if (_enemyType == eEnemyTypes.Anti_Aircraft_Gun)
            {
                mLevelManager._active_Level._objectivesAchieved._antiAircraftsToDestroy++;
            }
            else if (_enemyType == eEnemyTypes.Fighter_Jet)
            {
                mLevelManager._active_Level._objectivesAchieved._jetsToDestroy++;
            }
            else if (_enemyType == eEnemyTypes.helicopter)
            {
                mLevelManager._active_Level._objectivesAchieved._helicoptersToDestroy++;
            }
            else if (_enemyType == eEnemyTypes.Ship)
            {
                mLevelManager._active_Level._objectivesAchieved._shipsToDestroy++;
            }
            else if (_enemyType == eEnemyTypes.Tank)
            {
                mLevelManager._active_Level._objectivesAchieved._tanksToDestroy++;
            }
            mLevelManager._active_Level.Update_Level();
            Death();
        }
    }

    void Death()
    {
        if (_enemyType == eEnemyTypes.helicopter)
        {
            if (_explosionParticleSystem)
            {
                Instantiate(_explosionParticleSystem.gameObject, transform.position, Quaternion.identity);
            }
            Helicopter_Death();
        }
        else if (_enemyType == eEnemyTypes.Ship)
        {
            if (_explosionParticleSystem)
            {
                _explosionParticleSystem.gameObject.SetActive(true);
            }
            Ship_Force_Effect();
            Destroy(gameObject, 12f);
        }
        else
        {
            // The explosion is spawned inside this loop, once per collider. An enemy with 4
            // colliders spawns 4 explosions at its position.
            for (int i = 0; i < _gameobjectColliders.Length; i++)
            {
                // A Rigidbody is added only when the collider's object has none, so
                // attachedRigidbody below has a body to push.
                if (!_gameobjectColliders[i].gameObject.GetComponent<Rigidbody>())
                {
                    _gameobjectColliders[i].gameObject.AddComponent<Rigidbody>();
                }
                _gameobjectColliders[i].attachedRigidbody.AddExplosionForce(_explosionForce, transform.position, _explosionRadius);
                if (_explosionParticleSystem)
                {
                    Instantiate(_explosionParticleSystem.gameObject, transform.position, Quaternion.identity);
                }
            }
            Destroy(gameObject, 1.5f);
        }
    }

    void Ship_Force_Effect()
    {
        Debug.Log("Ship Force Effect called");
        gameObject.tag = "Untagged";
        // Reuses or adds a Rigidbody. With drag 0.5 and mass 1, a torque of -70,000 about the
        // local right axis rolls the ship over.
        Rigidbody rb = GetComponent<Rigidbody>() ? GetComponent<Rigidbody>() : gameObject.AddComponent<Rigidbody>();
        rb.drag = 0.5f;
        rb.mass = 1;
        rb.AddTorque(-700.00f * 100 * transform.right);
    }

    void Helicopter_Death()
    {
        // Stops and disables the spline mover so physics, not the path, moves the falling
        // helicopter.
        var _mover = GetComponent<SWS.splineMove>();
        _mover.Stop();
        _mover.enabled = false;
        gameObject.tag = "Untagged";
        Collider[] _Colliders = GetComponents<Collider>();
        for (int i = 0; i < _Colliders.Length; i++)
        {
            // Only trigger colliders are turned off. Solid ones stay so the wreck can still hit
            // Ground in OnCollisionEnter.
            if (_Colliders[i].isTrigger)
            {
                _Colliders[i].enabled = false;
            }
        }
        Rigidbody rb = GetComponent<Rigidbody>() ? GetComponent<Rigidbody>() : gameObject.AddComponent<Rigidbody>();
        rb.drag = 0f;
        rb.mass = 3;
        // Torque of 100,000 about the local right axis plus -300,000 about up, with zero drag,
        // keeps it spinning as it falls.
        rb.AddTorque((1000.00f * 100 * transform.right) + (-3000.00f * 100 * transform.up));
    }

    void OnCollisionEnter(Collision coll)
    {
        if (_enemyType == eEnemyTypes.helicopter)
        {
            Debug.Log(this.gameObject.name + " Collision Detected with : " + coll.collider.tag);

            // Only helicopters react, and only to contact with an object tagged Ground.
            if (coll.collider.CompareTag("Ground"))
            {
                GetComponent<HelicopterParticlesManager>()._blastExplosion.gameObject.SetActive(true);
                Destroy(this.gameObject, 2f);
            }
        }
    }
}
