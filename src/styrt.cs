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

    public float FadeProgress = 0;
    public float StealthAmount = 1;
    public float EmissionStrength = 0.1f;
    void Start()
    {
        StartCoroutine("r22");
    }

    void Update()
    {
        if (FadeInActive == true)
        {
            if(StealthAmount <= 0) { StealthAmount = 0; }
            if(FadeProgress < 1)
            {
                

                StartCoroutine("r11");
                FadeImageOne.GetComponent<Image>().color = new Color(FadeImageOne.GetComponent<Image>().color.r, FadeImageOne.GetComponent<Image>().color.g, FadeImageOne.GetComponent<Image>().color.b, FadeProgress);
                FadeImageTwo.GetComponent<Image>().color = new Color(FadeImageTwo.GetComponent<Image>().color.r, FadeImageTwo.GetComponent<Image>().color.g, FadeImageTwo.GetComponent<Image>().color.b, FadeProgress);
                FadeImageThree.GetComponent<Image>().color = new Color(FadeImageThree.GetComponent<Image>().color.r, FadeImageThree.GetComponent<Image>().color.g, FadeImageThree.GetComponent<Image>().color.b, FadeProgress);
                FadeImageFour.GetComponent<Image>().color = new Color(FadeImageFour.GetComponent<Image>().color.r, FadeImageFour.GetComponent<Image>().color.g, FadeImageFour.GetComponent<Image>().color.b, FadeProgress);
                FadeImageFive.GetComponent<Image>().color = new Color(FadeImageFive.GetComponent<Image>().color.r, FadeImageFive.GetComponent<Image>().color.g, FadeImageFive.GetComponent<Image>().color.b, FadeProgress);
                FadeImageSix.GetComponent<Image>().color = new Color(FadeImageSix.GetComponent<Image>().color.r, FadeImageSix.GetComponent<Image>().color.g, FadeImageSix.GetComponent<Image>().color.b, FadeProgress);
                FadeImageSeven.GetComponent<Image>().color = new Color(FadeImageSeven.GetComponent<Image>().color.r, FadeImageSeven.GetComponent<Image>().color.g, FadeImageSeven.GetComponent<Image>().color.b, FadeProgress);
                StealthMaterialOne.SetFloat("_Stealth", StealthAmount);
                StealthMaterialTwo.SetFloat("_Stealth", StealthAmount);
                StealthMaterialThree.SetFloat("_Stealth", StealthAmount);


            }
            
            else if(FadeProgress >= 1)
            {
                FadeImageOne.GetComponent<Image>().color = new Color(FadeImageOne.GetComponent<Image>().color.r, FadeImageOne.GetComponent<Image>().color.g, FadeImageOne.GetComponent<Image>().color.b, 1);
                FadeImageTwo.GetComponent<Image>().color = new Color(FadeImageTwo.GetComponent<Image>().color.r, FadeImageTwo.GetComponent<Image>().color.g, FadeImageTwo.GetComponent<Image>().color.b, 1);
                FadeImageThree.GetComponent<Image>().color = new Color(FadeImageThree.GetComponent<Image>().color.r, FadeImageThree.GetComponent<Image>().color.g, FadeImageThree.GetComponent<Image>().color.b, 1);
                FadeImageFour.GetComponent<Image>().color = new Color(FadeImageFour.GetComponent<Image>().color.r, FadeImageFour.GetComponent<Image>().color.g, FadeImageFour.GetComponent<Image>().color.b, 1);
                FadeImageFive.GetComponent<Image>().color = new Color(FadeImageFive.GetComponent<Image>().color.r, FadeImageFive.GetComponent<Image>().color.g, FadeImageFive.GetComponent<Image>().color.b, 1);
                FadeImageSix.GetComponent<Image>().color = new Color(FadeImageSix.GetComponent<Image>().color.r, FadeImageSix.GetComponent<Image>().color.g, FadeImageSix.GetComponent<Image>().color.b, 1);
                FadeImageSeven.GetComponent<Image>().color = new Color(FadeImageSeven.GetComponent<Image>().color.r, FadeImageSeven.GetComponent<Image>().color.g, FadeImageSeven.GetComponent<Image>().color.b, 1);
                FadeInActive = false;
                
            }
        }
        if(FadeInActive == false && FadeProgress >= 1 && EmissionDelayElapsed == false)
        {
            StartCoroutine("r221");
        }
        if(EmissionDelayElapsed == true && EmissionStrength <= 1)
        {
            StartCoroutine("PulseEmission");
        }
    }
    IEnumerator r11()
    {
        if (isRunning) { yield break; }
        isRunning = true;
        yield return new WaitForSeconds(0.01f);
        FadeProgress = FadeProgress + 0.01f;
        StealthAmount = StealthAmount - 0.01f;
        isRunning = false;
    }
    IEnumerator r22()
    {
        yield return new WaitForSeconds(1);
        FadeInActive = true;
    }
    IEnumerator r221()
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
        EmissionMaterial.SetColor("_EmissionColor", new Color(0, EmissionStrength, EmissionStrength));
        EmissionStrength = EmissionStrength + 0.1f;
        isRunning = false;
    }
}
