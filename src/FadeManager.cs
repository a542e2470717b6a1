/*
 * Changes scenes behind a full-screen fade: the overlay darkens over the interval, the scene
 * loads, then the overlay clears over the interval again. One change at a time; a LoadLevel call
 * while a change is under way is ignored. Instance makes the kept object on first use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class FadeManager : MonoBehaviour
{
    private static FadeManager instance;
    private float fadeAlpha = 0;
    private bool isFading = false;

    public static FadeManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("FadeManager");
                instance = go.AddComponent<FadeManager>();
                DontDestroyOnLoad(go);
            }
            return instance;
        }
    }

    void OnGUI()
    {
        if (fadeAlpha <= 0)
            return;
        GUI.color = new Color(0, 0, 0, fadeAlpha);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
    }

    public void LoadLevel(string scene, float interval)
    {
        if (isFading)
            return;
        isFading = true;
        StartCoroutine(TransScene(scene, interval));
    }

    private IEnumerator TransScene(string scene, float interval)
    {
        float time = 0;
        while (time < interval)
        {
            fadeAlpha = Mathf.Lerp(0f, 1f, time / interval);
            time += Time.deltaTime;
            yield return null;
        }
        fadeAlpha = 1;
        SceneManager.LoadScene(scene);
        time = 0;
        while (time < interval)
        {
            fadeAlpha = Mathf.Lerp(1f, 0f, time / interval);
            time += Time.deltaTime;
            yield return null;
        }
        fadeAlpha = 0;
        isFading = false;
    }
}
