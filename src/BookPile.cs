/*
 * Scrolls a book pile left with the world speed. Touching Sbadatix costs a life on each trigger
 * entry without removing the pile, and five clicks make it fall off-screen and be destroyed.
 */
using UnityEngine;
using System.Collections;

public class BookPile : MonoBehaviour
{
    private const float SPEED = 2.5f;
    private bool isDead;
    private int hitPoints = 5;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float change = Time.deltaTime * SPEED * Manager.multiplier;

        Vector3 vec = new Vector3(-change, 0, 0);
        vec = Vector3.ClampMagnitude(vec, change);
        transform.Translate(vec);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Sbadatix")
        {
            GameObject.Find("Main Camera").SendMessage("GetDamage");
        }
    }

    void OnMouseDown()
    {
        hitPoints--;

        // Only the click reaching exactly zero starts the fall; later clicks push hitPoints
        // negative without starting it again.
        if (hitPoints == 0)
        {
            isDead = true;
            StartCoroutine(DeathAnimation());
        }
    }

    IEnumerator DeathAnimation()
    {
        AudioSource audio = GameObject.Find("Audio_Wand").GetComponent<AudioSource>();
        audio.Play();

        float change;
        float angle = 0f;

        while (gameObject.transform.position.y > -9)
        {
            angle++;
            change = Time.deltaTime * SPEED * Manager.multiplier;

            Vector3 vec = new Vector3(change * Mathf.Cos(angle), -change * 2, 0);
            // The step (c·cos, -2c) is at least 2c long, so clamping scales it to length c, mostly
            // downward, while Update keeps shifting the pile left.
            vec = Vector3.ClampMagnitude(vec, change);
            transform.Translate(vec);
            yield return 1;
        }

        Destroy(gameObject);
        yield return null;
    }
}
