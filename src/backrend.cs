/*
 * Handles a UI button: ButtonPush plays ClickSound, then by Target either fades to "stt", "serect"
 * or "start" over 2 seconds or quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class backrend : MonoBehaviour
{

    public enum SceneTarget
    {
        Stage,
        Select,
        Quit,
        Title,
    }
    public SceneTarget Target;
    private AudioSource sund;
    public AudioClip ClickSound;

    void Start()
    {
        sund = GetComponent<AudioSource>();
    }

    void Update()
    {

    }

    /// <summary>
    /// The object needs an AudioSource, because Start caches it and every branch plays the click
    /// through it before acting.
    /// </summary>
    public void ButtonPush()
    {
        if (Target == SceneTarget.Stage)
        {
            Debug.Log("stt");
            sund.PlayOneShot(ClickSound);
            FadeManager.Instance.LoadLevel("stt", 2f);
        }
        else if (Target == SceneTarget.Select)
        {
            Debug.Log("serect");
            sund.PlayOneShot(ClickSound);
            FadeManager.Instance.LoadLevel("serect", 2f);
        }
        else if (Target == SceneTarget.Quit)
        {
            Debug.Log("qut");
            sund.PlayOneShot(ClickSound);
            Application.Quit();
        }
        else if (Target == SceneTarget.Title)
        {
            Debug.Log("titl");
            sund.PlayOneShot(ClickSound);
            FadeManager.Instance.LoadLevel("start", 2f);
        }
    }
}
