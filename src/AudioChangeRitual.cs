using UnityEngine;

public class AudioChangeRitual : MonoBehaviour
{
    private AudioSource audio;

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Delays this source by 39.96 seconds into the ritual scene.
        gameObject.GetComponent<AudioSource>().PlayDelayed(39.96f);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
