/*
 * Plays introClip once on the first frame, then, once gool becomes true, switches the AudioSource
 * to loopClip and plays it once.
 */
using UnityEngine;

public class ClipSwitcher : MonoBehaviour
{
    AudioSource sund;
    public AudioClip introClip;
    public AudioClip loopClip;
    public bool gool;
    /// <summary>
    /// Playback stage: 0 before any clip, 1 after the intro started, 2 after the loop started, so
    /// each branch runs at most once.
    /// </summary>
    int playStage;

    // Start is called before the first frame update
    void Start()
    {
        sund = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (playStage==0)
        {
            sund.clip = introClip;
            sund.Play();
            playStage = 1;
        }
        else if (gool&&playStage==1)
        {
            sund.clip = loopClip;
            sund.Play();
            playStage = 2;
        }
    }
}
