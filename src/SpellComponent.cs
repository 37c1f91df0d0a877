/*
 * Drifts a collectible leftward at a speed scaled by Manager.multiplier until the player interacts
 * with it. A click reports an item code to the Main Camera's IncrementComponent handler (1 for a
 * green potion clone, 2 for a purple one, 0 otherwise) and plays a gain animation that flies the
 * object to the top left while shrinking it. Holding the button while the pointer is over it plays
 * a shatter animation instead. Both paths set destroying, which stops the drift in Update and
 * keeps a held button from starting the shatter repeatedly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpellComponent : MonoBehaviour
{
    private const float SPEED = 2.5f;
    private bool destroying;

    // Use this for initialization
    void Start () {
       
    }
    // Update is called once per frame
    void Update () {
        if (!destroying)
        {
            float step = Time.deltaTime * SPEED * Manager.multiplier;
            Vector3 vec = new Vector3(-step, 0,0);
            vec = Vector3.ClampMagnitude(vec, step);
            transform.Translate(vec);
        }
    }
    void OnMouseDown()
    {
        destroying = true;
        int num = 0;
        switch (this.gameObject.name)
        {
            case "GreenPotion(Clone)":
                num = 1;
                break;
            case "PurplePotion(Clone)":
                num = 2;
                break;
            default:
                break;
        }
        GameObject.Find("Main Camera").SendMessage("IncrementComponent", num);
        StartCoroutine(GainAnimation());
    }
    void OnMouseOver()
    {
        if (Input.GetMouseButton(0) && !destroying)
        {
            StartCoroutine(DeathAnimation());
        }
    }

    IEnumerator GainAnimation()
    {
        AudioSource sound = GameObject.Find("Audio_GainCompo").GetComponent<AudioSource>();
        sound.Play();
        // Step is computed once from the first frame's deltaTime, so the flight speed stays fixed.
        // For example, deltaTime 0.02 and multiplier 1 give step 0.05, moving the object 0.5 units
        // per frame.
        float step = Time.deltaTime * SPEED * Manager.multiplier;
        // MoveTowards targets y = 8, so the loop ends once the object arrives and the object is
        // then destroyed.
        while (transform.position.y < 8)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(-8, 8, 0), step * 10f);
            Vector3 newScale = transform.localScale - new Vector3(0.05f, 0.05f, 0.05f);
            // Only x is checked, and all axes shrink equally; the clamp keeps the scale from going
            // negative after about 20 frames from a scale of 1.
            if (newScale.x < 0)
            {
                newScale = new Vector3(0, 0, 0);
            }
            transform.localScale = newScale;
            yield return 1;
        }
        Destroy(gameObject);
        yield return null;
    }

    IEnumerator DeathAnimation()
    {
        // StartCoroutine runs this line before the first yield, so the flag is already set by the
        // next frame's OnMouseOver.
        destroying = true;
        AudioSource sound = GameObject.Find("Audio_ShatterGlass").GetComponent<AudioSource>();
        sound.Play();
        float angle = 0;
        int frames = 0;
        float step = Time.deltaTime * SPEED * Manager.multiplier;
        while (frames < 30)
        {
            angle++;
            // Angle grows by one radian per frame, so the cosine swings the object back and forth
            // horizontally by at most step for 30 frames.
            Vector3 vec = new Vector3(step * Mathf.Cos(angle), 0, 0);
            vec = Vector3.ClampMagnitude(vec, step);
            transform.Translate(vec);
            frames++;
            yield return 1;
        }
        Destroy(gameObject);
        yield return null;
    }
}
