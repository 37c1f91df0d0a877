using UnityEngine;
using UnityEngine.SceneManagement;


public class RetryScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


    }

    void onClick()
    {
        SceneManager.LoadScene(0);
    }

}
