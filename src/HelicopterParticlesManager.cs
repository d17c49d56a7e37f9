using UnityEngine;

public class HelicopterParticlesManager : MonoBehaviour
{
    public ParticleSystem _smoke;
    public ParticleSystem _blastExplosion;

    /// <summary>
    /// The smoke shows once health is below half.
    /// </summary>
    public void Play_ParticleSystem(float health)
    {
        if (health < 50f)
        {
            _smoke.gameObject.SetActive(true);
        }
    }
}
