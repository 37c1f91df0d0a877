/*
 * Floats a hint scroll spawned by Manager leftward in a gentle wave. Clicking it plays a sound,
 * calls DecrementSpeed, reveals the hint chosen by its object name and schedules that hint's
 * removal 10 seconds later.
 */
using UnityEngine;
using System.Collections;

public class Scroll : MonoBehaviour
{
    private const float SPEED = 2.5f;
    private bool destroying;

    private float angle;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Moves at half the obstacles' speed: the step is at most 0.71c long, so the clamp to c
        // never shortens it.
        angle += 0.05f;
        float change = Time.deltaTime * SPEED * Manager.multiplier;

        Vector3 vec = new Vector3(-change / 2, change / 2 * Mathf.Cos(angle), 0);
        vec = Vector3.ClampMagnitude(vec, change);
        transform.Translate(vec);
    }

    void OnMouseDown()
    {
        AudioSource audio = GameObject.Find("Audio_Scroll").GetComponent<AudioSource>();
        audio.Play();
        GameObject.Find("Main Camera").SendMessage("DecrementSpeed");

        if (gameObject.name == "scrollRed")
        {
            GameObject.Find("Image1").transform.localPosition += new Vector3(1000, 0, 0);
            // Subtracting (-1000, 0, 0) moves the text +1000 in x, the same direction as the
            // image.
            GameObject.Find("Text_Gatto1").transform.localPosition -= new Vector3(-1000, 0, 0);
            GameObject.Find("Main Camera").GetComponent<Manager>().StartCoroutine(ClearRedHint());
        }
        else if (gameObject.name == "scrollGreen")
        {
            AudioSource audio2 = GameObject.Find("Audio_Hint").GetComponent<AudioSource>();
            audio2.Play();
            // The green hint muffles the music with a low-pass filter instead of showing an image.
            GameObject.Find("BGM").GetComponent<AudioLowPassFilter>().enabled = true;
            GameObject.Find("Text_Gatto2").transform.localPosition -= new Vector3(-1000, 0, 0);
            GameObject.Find("Main Camera").GetComponent<Manager>().StartCoroutine(ClearGreenHint());
        }
        else if (gameObject.name == "scrollPurple")
        {
            GameObject.Find("Image3").transform.localPosition += new Vector3(1400, 0, 0);
            GameObject.Find("Text_Gatto3").transform.localPosition -= new Vector3(-1000, 0, 0);
            GameObject.Find("Main Camera").GetComponent<Manager>().StartCoroutine(ClearPurpleHint());
        }

        // The hint coroutines run on the Manager, so destroying this scroll does not stop the
        // 10-second cleanup below.
        Destroy(gameObject);
    }

    IEnumerator ClearRedHint()
    {
        yield return new WaitForSeconds(10);
        // The revealed objects are destroyed rather than moved back, so they are gone for the rest
        // of the scene.
        Destroy(GameObject.Find("Image1"));
        Destroy(GameObject.Find("Text_Gatto1"));
        yield return null;
    }

    IEnumerator ClearGreenHint()
    {
        yield return new WaitForSeconds(10);
        // The green hint is undone by switching the filter off again; only its text is destroyed.
        GameObject.Find("BGM").GetComponent<AudioLowPassFilter>().enabled = false;
        Destroy(GameObject.Find("Text_Gatto2"));
        yield return null;
    }

    IEnumerator ClearPurpleHint()
    {
        yield return new WaitForSeconds(10);
        Destroy(GameObject.Find("Image3"));
        Destroy(GameObject.Find("Text_Gatto3"));
        yield return null;
    }
}
