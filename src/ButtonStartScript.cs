using UnityEngine;
using UnityEngine.SceneManagement;


public class ButtonStartScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Lower-case onClick is not a Unity callback, so it only runs if a UI event or a message names
    /// it.
    /// </summary>
    void onClick()
    {
        if (gameObject.name == "ButtonStart")
        {
            // The same GameObject name decides whether this script starts the game or quits it.
            SceneManager.LoadScene(1);
        }
        else if (gameObject.name == "ButtonExit")
        {
            Application.Quit();
        }
    }

}
