/*
 * Lets the player recolour a potion by clicking it, but only before Manager2 enters phase 2.
 */
using UnityEngine;

public class Potions : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (Manager2.phase2 == false)
        {
            // Swaps by current sprite name: "amp" takes Manager2.green, "amp2" takes Manager2.red
            // and "amp3" takes Manager2.purple; any other name is left unchanged.
            if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "amp")
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Manager2.green;
            }
            else if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "amp2")
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Manager2.red;
            }
            else if (gameObject.GetComponent<SpriteRenderer>().sprite.name == "amp3")
            {
                gameObject.GetComponent<SpriteRenderer>().sprite = Manager2.purple;
            }
        }

    }
}
