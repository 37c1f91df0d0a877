using UnityEngine;

public class Touch : MonoBehaviour {
    /// <summary>
    /// Blocks the drag message once a click has started removal.
    /// </summary>
    private bool destroying;
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
    }
    void OnMouseDown()
    {
        destroying = true;
        Debug.Log("You clicked me!");
        Destroy(gameObject);

    }
    void OnMouseOver()
    {
        // Logs every frame the held button stays over the object.
        if (Input.GetMouseButton(0) && !destroying)
        {
            Debug.Log("You are dragging the mouse through me!");
        }
    }
}
