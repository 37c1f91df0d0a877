/*
 * Runs the ritual scene in three timed phases driven from Update. First come 20 seconds in which
 * potions can be recoloured, then a tapping phase in which Fischia records four tap times and
 * calls DecreaseTaps, then three swipes recorded as "up" or "down". When both counters reach zero
 * it judges once, requiring an accepted swipe sequence, a matching tap rhythm and four particular
 * potion sprites, and shows Victory or Defeat. Phase flags and counters are static so that Fischia
 * and Potions can read them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class Manager2 : MonoBehaviour
{

    /// <summary>
    /// Sprites captured from amp1, amp2 and amp3 at Start; Potions swaps them in when a potion is
    /// clicked.
    /// </summary>
    public static Sprite purple;
    public static Sprite green;
    public static Sprite red;

    public float timer = 20f;
    /// <summary>
    /// Decremented by DecreaseTaps; phase 2 lasts while it is above 0.
    /// </summary>
    public static int tapsRemaining = 4;
    public static int swipesRemaining = 3;
    public static bool phase2 = false;
    public static bool phase3 = false;
    public static bool endGame = false;
    public static bool spawnedTwo = false;
    public static bool spawnedThree = false;


    public Vector3 startingPos = Vector3.zero;
    public Vector3 endingPos = Vector3.zero;
    public string swipes = string.Empty;

    // Use this for initialization
    void Start()
    {
        purple = GameObject.Find("amp1").GetComponent<SpriteRenderer>().sprite;
        green = GameObject.Find("amp2").GetComponent<SpriteRenderer>().sprite;
        red = GameObject.Find("amp3").GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    void Update()
    {


        // Convert.ToInt32 rounds, so 19.6 s shows as 20.
        if (timer > 0)
        {
            timer -= Time.deltaTime;

            int ts = Convert.ToInt32(timer);
            GameObject.Find("Text_Seconds").GetComponent<Text>().text = ts.ToString().PadLeft(2, '0');
        }
        else if (tapsRemaining > 0)
        {

            phase2 = true;
            // spawnedTwo and spawnedThree make the reveal moves run once per phase rather than
            // every frame.
            if (!spawnedTwo)
            {

                GameObject.Find("Fischietto").transform.localPosition += new Vector3(500, 0, 0);


                GameObject.Find("Text_Hint2").transform.localPosition += new Vector3(1000, 0, 0);

                GameObject.Find("Text_Tapstime").transform.localPosition += new Vector3(1000, 0, 0);
                GameObject.Find("Text_Taps").transform.localPosition += new Vector3(1000, 0, 0);




                spawnedTwo = true;
            }

        }
        else if (swipesRemaining > 0)
        {
            phase3 = true;
            if (!spawnedThree) {
                GameObject.Find("Text_Hint3").transform.localPosition += new Vector3(2000, 0, 0);
                spawnedThree = true;
            }


            if (Input.GetMouseButtonDown(0))
            {
                startingPos = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                endingPos = Input.mousePosition;

                // Only vertical movement counts; a release at the same or a lower height is
                // recorded as "down".
                if (endingPos.y > startingPos.y)
                {
                    swipes += "up";
                }
                else
                {
                    swipes += "down";
                }



                swipesRemaining--;

            }




        }
        else if (!endGame)
        {
            // Only the sequences up-up-up and down-up-up pass.
            if (swipes == "downupup" || swipes == "upupup")
            {
                // The last two gaps together must be within ±50% of the first. Example: span1 =
                // 1.0 allows span2 + span3 from 0.5 to 1.5.
                if ((Fischia.span2 + Fischia.span3 >= Fischia.span1 - ((Fischia.span1) * 0.5)) && ((Fischia.span2 + Fischia.span3 <= Fischia.span1 + ((Fischia.span1) * 0.5))))
                {
                    // Compared by sprite name: amp1 must show "amp2", amp2 must show "amp", amp3
                    // must show "amp3" and amp4 must show "amp2".
                    if (GameObject.Find("amp1").GetComponent<SpriteRenderer>().sprite.name == "amp2"
                    && GameObject.Find("amp2").GetComponent<SpriteRenderer>().sprite.name == "amp"
                    && GameObject.Find("amp3").GetComponent<SpriteRenderer>().sprite.name == "amp3"
                    && GameObject.Find("amp4").GetComponent<SpriteRenderer>().sprite.name == "amp2")
                    {
                        Debug.Log("Corretto! :)");

                        GameObject.Find("Victory").transform.localPosition += new Vector3(-1000, 0, 0);
                        // Both background audio sources are stopped before the result's own clip
                        // plays.
                        GameObject.Find("Audio Source 1").GetComponent<AudioSource>().Stop();
                        GameObject.Find("Audio Source 2").GetComponent<AudioSource>().Stop();
                        GameObject.Find("Audio Source V").GetComponent<AudioSource>().Play();


                    }
                    else
                    {
                        Debug.Log("Sbagliato! :(");
                        GameObject.Find("Defeat").transform.localPosition += new Vector3(-1000, 0, 0);
                        GameObject.Find("Audio Source 1").GetComponent<AudioSource>().Stop();
                        GameObject.Find("Audio Source 2").GetComponent<AudioSource>().Stop();
                        GameObject.Find("Audio Source D").GetComponent<AudioSource>().Play();
                    }
                }
                else
                {
                    Debug.Log("Sbagliato! :(");
                    GameObject.Find("Defeat").transform.localPosition += new Vector3(-1000, 0, 0);
                    GameObject.Find("Audio Source 1").GetComponent<AudioSource>().Stop();
                    GameObject.Find("Audio Source 2").GetComponent<AudioSource>().Stop();
                    GameObject.Find("Audio Source D").GetComponent<AudioSource>().Play();
                }




          

            }
            else
            {
                Debug.Log("Sbagliato! :(");
                GameObject.Find("Defeat").transform.localPosition += new Vector3(-1000, 0, 0);
                GameObject.Find("Audio Source 1").GetComponent<AudioSource>().Stop();
                GameObject.Find("Audio Source 2").GetComponent<AudioSource>().Stop();
                GameObject.Find("Audio Source D").GetComponent<AudioSource>().Play();

            }

            // Set after any outcome so that the judgement and its sounds happen only once.
            endGame = true;
        }





    }

    /// <summary>
    /// Reached from Fischia through SendMessage on the Main Camera, once per recorded tap.
    /// </summary>
    void DecreaseTaps()
    {
        tapsRemaining--;
        GameObject.Find("Text_Taps").GetComponent<Text>().text = tapsRemaining.ToString();
    }
}
