using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A full-screen overlay: FadeIn1 covers the screen, FadeOut1 uncovers it.
/// </summary>
public class Fading : MonoBehaviour
{
    public RawImage _fadeImage;

    public void FadeIn1()
    {
        _fadeImage.gameObject.SetActive(true);
    }

    public void FadeOut1()
    {
        _fadeImage.gameObject.SetActive(false);
    }
}
