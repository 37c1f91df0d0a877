/*
 * Chases a point 3 units above the object named Sbadatix each frame, at a speed scaled by
 * Manager.multiplier. Clicking it or letting it reach Sbadatix sends GetDamage to the Main Camera
 * and removes it. Dragging over it with the button held plays a scratch sound and removes it
 * without any damage message.
 */
using UnityEngine;

public class Spider : MonoBehaviour {
    private const float SPEED = 2.5f;
    private bool destroying;
    // Use this for initialization
    void Start () {
        
    }

    // Update is called once per frame
    void Update () {
        float step = Time.deltaTime * SPEED * Manager.multiplier;

        transform.position = Vector3.MoveTowards(transform.position,
            GameObject.Find("Sbadatix").transform.position + new Vector3(0, 3, 0),
            step);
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
        // Setting the flag first keeps OnMouseOver from also taking the no-damage path in the same
        // click.
        destroying = true;
        GameObject.Find("Main Camera").SendMessage("GetDamage");
        Debug.Log("Damaged! :(");
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.name == "Sbadatix") {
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
