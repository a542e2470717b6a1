/*
 * Hides seven assigned panels at startup, then each frame shows the panel that matches a held
 * number key from 1 to 7. Nothing here hides a panel again once it is shown.
 */
using UnityEngine;

public class NumberKeyActivator : MonoBehaviour
{
    public GameObject Panel1;
    public GameObject Panel2;
    public GameObject Panel3;
    public GameObject Panel4;
    public GameObject Panel5;
    public GameObject Panel6;
    public GameObject Panel7;

    // Start is called before the first frame update
    void Start()
    {
        // All seven fields must be assigned in the Inspector, because an unassigned one throws
        // here and stops the remaining calls.
        Panel1.SetActive(false);
        Panel2.SetActive(false);
        Panel3.SetActive(false);
        Panel4.SetActive(false);
        Panel5.SetActive(false);
        Panel6.SetActive(false);
        Panel7.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
     // GetKey is true on every frame the key is held. The else-if chain lets only the lowest held
     // number act each frame, so holding 2 and 5 shows only Panel2.
     if(Input.GetKey(KeyCode.Alpha1))
        {
            Panel1.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha2))
        {
            Panel2.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha3))
        {
            Panel3.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha4))
        {
            Panel4.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha5))
        {
            Panel5.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha6))
        {
            Panel6.SetActive(true);
        }
     else if (Input.GetKey(KeyCode.Alpha7))
        {
            Panel7.SetActive(true);
        }
    }
}
