/*
 * Makes the player character jump on Space, on a click, or while the button is held over it; Jump
 * ignores requests while a jump is running.
 */
using UnityEngine;
using System.Collections;

public class Sbadatix : MonoBehaviour
{

    private bool isJumping;
    private const float SPEED = 2.5f;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Jump();
        }

    }

    void OnMouseDown()
    {
        Jump();
        Debug.Log("Salti?");
    }

    void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            Jump();
        }
    }

    void Jump()
    {
        if (!isJumping)
        {
            isJumping = true;
            StartCoroutine(JumpMovement());
        }
    }

    /// <summary>
    /// Rises 3 units over 1 second, holds for 0.5 s, then returns to the starting point over 1
    /// second, about 2.5 s per jump.
    /// </summary>
    IEnumerator JumpMovement()
    {

        

        float startT = Time.time;

        Vector3 v0 = gameObject.transform.position;
        Vector3 v1 = v0 + new Vector3(0, 3, 0);

        //Movimento ascendente
        while (Time.time - startT <= 1)
        {


            // Elapsed seconds serve directly as the lerp fraction, so 0.5 s in puts it halfway,
            // 1.5 units up.
            transform.position = Vector3.Lerp(v0, v1, Time.time - startT);
            yield return 1;
        }

        yield return new WaitForSeconds(0.5f);

        startT = Time.time;

        //Movimento discendente
        while (Time.time - startT <= 1)
        {

            transform.position = Vector3.Lerp(v1, v0, Time.time - startT);
            yield return 1;
        }

        isJumping = false;

        yield return null;
    }
}
