using UnityEngine;

public class _SoundManager : MonoBehaviour
{
    public AudioSource _soundManager_Audio_source;
    public AudioClip[] Other_Sfx;
    /// <summary>
    /// Scenes fills these in order: contact, target down, taking fire, checkpoint, mission
    /// accomplished.
    /// </summary>
    public AudioClip[] Sfx_RadioCalls;
    public AudioClip[] menuSoundsList;
}
