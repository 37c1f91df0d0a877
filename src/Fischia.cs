/*
 * Records the rhythm of four taps during Manager2's phase 2. The first tap stores a timestamp, and
 * the next three store the gaps between taps in span1 to span3. Each tap sends DecreaseTaps to the
 * Main Camera.
 */
using UnityEngine;

public class Fischia : MonoBehaviour
{


    /// <summary>
    /// -1 marks a gap not yet recorded; Manager2 later compares span2 + span3 against span1.
    /// </summary>
    public static float span1 = -1;
    public static float span2 = -1;
    public static float span3 = -1;

    public static float prevClickTime = -1;


    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0) && Manager2.tapsRemaining > 0 && Manager2.phase2 == true)
        {


            if (prevClickTime == -1 ) 
            {
                // Real time since startup ignores time scale. Example: taps at 10.0, 11.0, 11.5
                // and 12.0 give spans 1.0, 0.5 and 0.5.
                prevClickTime = Time.realtimeSinceStartup;
                GameObject.Find("Main Camera").SendMessage("DecreaseTaps");
            }
                
            else if (span1 == -1) {
                span1 = Time.realtimeSinceStartup - prevClickTime;
                prevClickTime = Time.realtimeSinceStartup;
                GameObject.Find("Main Camera").SendMessage("DecreaseTaps");
            }
                
            else if (span2 == -1) {
                span2 = Time.realtimeSinceStartup - prevClickTime;
                prevClickTime = Time.realtimeSinceStartup;
                GameObject.Find("Main Camera").SendMessage("DecreaseTaps");
            }
                
            else if (span3 == -1) {
                span3 = Time.realtimeSinceStartup - prevClickTime;
                prevClickTime = Time.realtimeSinceStartup;
                GameObject.Find("Main Camera").SendMessage("DecreaseTaps");
            }
                

        }
    }

}
