/*
 * Moves a bat left in a cosine wave until x < 1.8, then homes in on Sbadatix at double speed.
 * Hitting Sbadatix or being clicked sends GetDamage, while being swept with the button held only
 * plays a scratch sound; each case destroys the bat.
 */
using UnityEngine;

public class Bat : MonoBehaviour
{
    private const float SPEED = 2.5f;
    private float angle;
    private bool destroying;

    // Use this for initialization
    void Start()
    {


    }

    // Update is called once per frame
    void Update()
    {
        // Advances per frame, not per second.
        angle += 0.1f;
        float change = Time.deltaTime * SPEED * Manager.multiplier;

        if (transform.position.x < 1.8f)
        {
            transform.position = Vector3.MoveTowards(transform.position, GameObject.Find("Sbadatix").transform.position, change * 2);
        }
        else
        {
            Vector3 vec = new Vector3(-change, change * Mathf.Cos(angle), 0);
            // Diagonal steps are shortened: at cos = 1 the step (-c, c) is 1.41c long and gets
            // scaled to length c.
            vec = Vector3.ClampMagnitude(vec, change);
            transform.Translate(vec);
        }
    }


    void OnMouseOver()
    {
        if (Input.GetMouseButton(0) && !destroying)
        {
            DeathSound();
        }
    }


    void OnMouseDown()
    {
        destroying = true;

        GameObject.Find("Main Camera").SendMessage("GetDamage");
        Debug.Log("Damaged! :(");
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Sbadatix")
        {
            GameObject.Find("Main Camera").SendMessage("GetDamage");
            Destroy(gameObject);
        }
    }

    void DeathSound()
    {
        AudioSource audio = GameObject.Find("Audio_CatScratch").GetComponent<AudioSource>();
        audio.Play();
        Destroy(gameObject);
    }

    void OnDestroy()
    {

    }
}
