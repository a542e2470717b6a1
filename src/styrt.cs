/*
 * Fades in a screen after start-up and then brightens an emissive material. One second after
 * Start, Update raises the alpha of seven images from 0 to 1 while lowering a "_Stealth" value on
 * three materials. Each step of 0.01 comes from the FadeStep coroutine. Once the fade completes
 * and three more seconds pass, PulseEmission raises the material's cyan emission by 0.1 per step
 * until it passes 1. FadeStep and PulseEmission share the isRunning guard, so only one step of
 * either is pending at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class styrt : MonoBehaviour
{
    public Image FadeImageOne;
    public Image FadeImageTwo;
    public Image FadeImageThree;
    public Image FadeImageFour;
    public Image FadeImageFive;
    public Image FadeImageSix;
    public Image FadeImageSeven;
    public Material StealthMaterialOne;
    public Material StealthMaterialTwo;
    public Material StealthMaterialThree;
    public Material EmissionMaterial;

    public bool FadeInActive = false;
    public bool isRunning = false;
    public bool EmissionDelayElapsed = false;

    /// <summary>
    /// Alpha applied to all seven images, rising from 0 to 1, while StealthAmount falls from 1 in
    /// matching steps.
    /// </summary>
    public float FadeProgress = 0;
    public float StealthAmount = 1;
    public float EmissionStrength = 0.1f;
    void Start()
    {
        StartCoroutine("StartDelay");
    }

    void Update()
    {
        if (FadeInActive == true)
        {
            // Keeps the stealth value from going negative if a step overshoots.
            if(StealthAmount <= 0) { StealthAmount = 0; }
            if(FadeProgress < 1)
            {
                

                // Started every frame, but the isRunning guard leaves only one step pending. About
                // 100 steps of at least 0.01 s and one frame each mean the fade lasts at least
                // about a second.
                StartCoroutine("FadeStep");
                FadeImageOne.color = new Color(FadeImageOne.color.r, FadeImageOne.color.g, FadeImageOne.color.b, FadeProgress);
                FadeImageTwo.color = new Color(FadeImageTwo.color.r, FadeImageTwo.color.g, FadeImageTwo.color.b, FadeProgress);
                FadeImageThree.color = new Color(FadeImageThree.color.r, FadeImageThree.color.g, FadeImageThree.color.b, FadeProgress);
                FadeImageFour.color = new Color(FadeImageFour.color.r, FadeImageFour.color.g, FadeImageFour.color.b, FadeProgress);
                FadeImageFive.color = new Color(FadeImageFive.color.r, FadeImageFive.color.g, FadeImageFive.color.b, FadeProgress);
                FadeImageSix.color = new Color(FadeImageSix.color.r, FadeImageSix.color.g, FadeImageSix.color.b, FadeProgress);
                FadeImageSeven.color = new Color(FadeImageSeven.color.r, FadeImageSeven.color.g, FadeImageSeven.color.b, FadeProgress);
                StealthMaterialOne.SetFloat("_Stealth", StealthAmount);
                StealthMaterialTwo.SetFloat("_Stealth", StealthAmount);
                StealthMaterialThree.SetFloat("_Stealth", StealthAmount);


            }
            
            else if(FadeProgress >= 1)
            {
                // Pins every alpha to exactly 1, since the steps may not land on 1. Clearing
                // FadeInActive then lets the emission checks below proceed.
                FadeImageOne.color = new Color(FadeImageOne.color.r, FadeImageOne.color.g, FadeImageOne.color.b, 1);
                FadeImageTwo.color = new Color(FadeImageTwo.color.r, FadeImageTwo.color.g, FadeImageTwo.color.b, 1);
                FadeImageThree.color = new Color(FadeImageThree.color.r, FadeImageThree.color.g, FadeImageThree.color.b, 1);
                FadeImageFour.color = new Color(FadeImageFour.color.r, FadeImageFour.color.g, FadeImageFour.color.b, 1);
                FadeImageFive.color = new Color(FadeImageFive.color.r, FadeImageFive.color.g, FadeImageFive.color.b, 1);
                FadeImageSix.color = new Color(FadeImageSix.color.r, FadeImageSix.color.g, FadeImageSix.color.b, 1);
                FadeImageSeven.color = new Color(FadeImageSeven.color.r, FadeImageSeven.color.g, FadeImageSeven.color.b, 1);
                FadeInActive = false;
                
            }
        }
        // A new EmissionDelay starts each frame until the flag becomes true. The earliest one sets
        // it about three seconds after the fade ends.
        if(FadeInActive == false && FadeProgress >= 1 && EmissionDelayElapsed == false)
        {
            StartCoroutine("EmissionDelay");
        }
        if(EmissionDelayElapsed == true && EmissionStrength <= 1)
        {
            // Runs while the strength is at most 1, so the emission goes 0.1, 0.2 and upward for
            // about ten steps of at least 0.1 s each.
            StartCoroutine("PulseEmission");
        }
    }
    IEnumerator FadeStep()
    {
        if (isRunning) { yield break; }
        isRunning = true;
        yield return new WaitForSeconds(0.01f);
        FadeProgress = FadeProgress + 0.01f;
        StealthAmount = StealthAmount - 0.01f;
        isRunning = false;
    }
    IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(1);
        FadeInActive = true;
    }
    IEnumerator EmissionDelay()
    {
        yield return new WaitForSeconds(3);
        EmissionDelayElapsed = true;
    }



    public IEnumerator PulseEmission()
    {
        Debug.Log("11");
        if (isRunning) { yield break; }
        isRunning = true;
        yield return new WaitForSeconds(0.1f);


        EmissionMaterial.EnableKeyword("_EMISSION");
        // Red stays 0 and green and blue are equal, so the glow is cyan of rising brightness. The
        // keyword is enabled first so that the emission colour takes effect.
        EmissionMaterial.SetColor("_EmissionColor", new Color(0, EmissionStrength, EmissionStrength));
        EmissionStrength = EmissionStrength + 0.1f;
        isRunning = false;
    }
}
