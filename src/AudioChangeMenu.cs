using UnityEngine;

public class AudioChangeMenu : MonoBehaviour
{
    private AudioSource audio;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Delays this source by 7.15 seconds so it starts after the opening audio.
        gameObject.GetComponent<AudioSource>().PlayDelayed(7.15f);
		
    }

    // Update is called once per frame
    void Update()
    {
        // Any left click anywhere on the menu loads scene index 1, whatever it hits.
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel(1);
        }

    }


}
