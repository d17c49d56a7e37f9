using UnityEngine;

/// <summary>
/// The level's enemies, under the Level.
/// </summary>
public class LevelObjectivesManager_ViewPresenter : MonoBehaviour
{
    public EnemyDamageManager[] _enemies;
}
