using UnityEngine;

public class AudioChangeLevel : MonoBehaviour
{
    private AudioSource audio;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Starts the clip after just under two minutes, so it cuts in about when the level's music
        // turns over.
        gameObject.GetComponent<AudioSource>().PlayDelayed(120f - 0.05f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
