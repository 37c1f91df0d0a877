/*
 * Scrolls a shelf left with the world speed; each time Sbadatix enters its trigger, it plays a hit
 * sound and costs a life, and the shelf itself stays.
 */
using UnityEngine;

public class Shelf : MonoBehaviour
{
    private const float SPEED = 2.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float change = Time.deltaTime * SPEED * Manager.multiplier;

        // Nothing moves once multiplier is 0.
        Vector3 vec = new Vector3(-change, 0, 0);
        vec = Vector3.ClampMagnitude(vec, change);
        transform.Translate(vec);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "Sbadatix")
        {
            AudioSource audio = GameObject.Find("Audio_ShelfHit").GetComponent<AudioSource>();
            audio.Play();
            GameObject.Find("Main Camera").SendMessage("GetDamage");
        }
    }
}
