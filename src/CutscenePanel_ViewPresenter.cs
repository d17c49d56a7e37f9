/*
 * Types a dialog line for a cutscene and then hands control back to gameplay. Set_Objective_Text
 * starts a coroutine that adds one character every 0.1 s with a typing sound. When the line is
 * complete, a chain of Invokes runs: fade in after 1 s, fade out 4 s later, and 0.2 s after that,
 * tell the Level the start cutscene is done and hide the cutscene panel. Ending_Cutscene_End joins
 * the same chain at the fade-in, after a delay the caller gives.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutscenePanel_ViewPresenter : MonoBehaviour
{
    public AudioSource audio;
    public AudioClip _typingSfx;
    public Text _dialogText;
    string str;

    private _UIController _uiController;

    public _UIController mUIController
    {
        get
        {
            if (_uiController.IsNull())
            {
                _uiController = FindObjectOfType<_UIController>();
            }

            return _uiController;
        }
    }

    // Use this for initialization
    void Start ()
    {
        // Uses an AudioSource on this object when none is assigned in the inspector.
        if (!audio)
        {
            audio = GetComponent<AudioSource>();
        }
    }

    public void Set_Objective_Text(string objective)
    {
        StartCoroutine(AnimateText(objective));
    }

    IEnumerator AnimateText(string strComplete)
    {
        Debug.Log("Objective: " + strComplete);

        int i = 0;
        str = string.Empty;
        // Example: "Go" shows "G" and then "Go", with two sounds and 0.2 s of waiting.
        // WaitForSeconds uses scaled time, so typing stalls while Time.timeScale is 0.
        while (i < strComplete.Length)
        {
            str += strComplete[i++];
            audio.PlayOneShot(_typingSfx);
            _dialogText.text = str;
            yield return new WaitForSeconds(0.1f);
        }

        Debug.Log("I am done");

        // Invoke also runs on scaled time, so the fade chain waits as well if the game is paused.
        Invoke("CutScene_Over", 1f);
        yield return null;
    }

    void CutScene_Over()
    {
        mUIController._faderManager.FadeIn1();
        Invoke("Fade_Out_Cutscene", 4f);
    }

    void Fade_Out_Cutscene()
    {
        mUIController._faderManager.FadeOut1();
        Invoke("Finish_Cutscene", 0.2f);
    }

    void Finish_Cutscene()
    {
        // Informs the first Level found, then restores the main UI and the controller panel
        // through Show_Cutscene_Panel(false).
        FindObjectOfType<Level>().Start_Cutscene_Completed();
        mUIController.Show_Cutscene_Panel(false);
    }

    public void Ending_Cutscene_End(float time)
    {
        Invoke("CutScene_Over",time);
    }
}
