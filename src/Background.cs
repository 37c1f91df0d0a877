/*
 * Scrolls a background strip left at a speed scaled by Manager.multiplier, and once it passes x =
 * -35 moves it 26.8 units right of its partner strip.
 */
using UnityEngine;

public class Background : MonoBehaviour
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

        Vector3 vec = new Vector3(-change, 0, 0);      
        vec = Vector3.ClampMagnitude(vec, change);
        transform.Translate(vec);

        if (transform.position.x < -35)
        {
            int par = 1;
            // Background1 follows Background2; any other name follows Background1.
            if (gameObject.name == "Background1") { par = 2; }
            transform.position = new Vector3(GameObject.Find("Background" + par).transform.position.x + 26.8f, transform.position.y, transform.position.z);
        }
        
    }
}
