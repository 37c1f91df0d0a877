/*
 * Runs the main level from the Main Camera. It clones hidden templates into obstacles and potions
 * on a timer, raises the static multiplier every 30 seconds so the scrolling objects speed up, and
 * rotates a three-step scenario that decides which potion is common. It also keeps a
 * minutes:seconds clock. Other objects call GetDamage and DecrementSpeed through SendMessage,
 * while IncrementComponent counts potions and spawns one scroll per colour at the threshold. At
 * least 20 of each colour loads scene 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;


public class Manager : MonoBehaviour
{
    private const float SPEED = 2.5f;

    /// <summary>
    /// Once true, the 30-second speed-ups stop and WaitHint no longer restores the multiplier.
    /// </summary>
    public bool gameOver;
    public float timeForIncSpeed = 30f;


    /// <summary>
    /// Static, so the moving objects read it without a reference; a value of 0 freezes all of them.
    /// </summary>
    public static float multiplier = 1f;
    public float hintTime = 5f;
    /// <summary>
    /// A scroll spawns when a colour's count equals this value exactly, so once per colour per run.
    /// </summary>
    public int potionThreshold = 15;

    public int redPotions;
    public int greenPotions;
    public int purplePotions;

    public int lives = 70;

    public float timeForSpawn = 0.5f;
    /// <summary>
    /// Reload value for timeForSpawn; IncrementSpeed shrinks it by 5% each time: 0.5, 0.475, 0.451
    /// and so on.
    /// </summary>
    private float maxTimeForSpawn = 0.5f;
    public float timeForChangeScenario = 20f;
    private float timeForBackground = 5f;


    /// <summary>
    /// Cycles 1, 2, 3, 1 every 20 seconds and picks both the common potion and the light colour.
    /// </summary>
    private int scenario = 1; //1 = RGP, 2 = GPR, 3 = PRG

    /// <summary>
    /// Static, so the clock carries over scene loads; only when scene index 1 is loaded does Start
    /// reset it to 00:00.
    /// </summary>
    private static int timerMinutes = 0;
    private static float timerSeconds = 0;

    private GameObject bat;
    private GameObject spider;
    private GameObject shelf;
    private GameObject bookpile;
    private GameObject scroll;

    private GameObject redp;
    private GameObject greenp;
    private GameObject purplep;

    private GameObject background;

    // Use this for initialization
    void Start()
    {
        // Each template is found before it is deactivated, because GameObject.Find only returns
        // active objects. The inactive templates are later cloned by Instantiate, and the clones
        // are switched on.
        bat = GameObject.Find("Bat");
        bat.SetActive(false);
        spider = GameObject.Find("Spider");
        spider.SetActive(false);
        shelf = GameObject.Find("Shelf");
        shelf.SetActive(false);
        bookpile = GameObject.Find("BookPile");
        bookpile.SetActive(false);
        scroll = GameObject.Find("Scroll");
        scroll.SetActive(false);
        redp = GameObject.Find("RedPotion");
        redp.SetActive(false);
        greenp = GameObject.Find("GreenPotion");
        greenp.SetActive(false);
        purplep = GameObject.Find("PurplePotion");
        purplep.SetActive(false);
        background = GameObject.Find("Background");

        if (Application.loadedLevel == 1)
        {
            timerMinutes = 0;
            timerSeconds = 0;
        }

        // Reset here because the static multiplier survives scene loads, including the 0 set at
        // game over.
        multiplier = 1f;

    }

    // Update is called once per frame
    void Update()
    {

        //Speed depending on time
        timeForIncSpeed -= Time.deltaTime;

        // Only speeds up and reloads the 30-second countdown while the game is running.
        if ((timeForIncSpeed < 0) && !gameOver)
        {
            IncrementSpeed();
            timeForIncSpeed = 30f;
        }


        //Timer format 00:00
        timerSeconds += Time.deltaTime;
        // Convert.ToInt32 rounds to nearest, so the shown seconds reach 60 at about 59.5 s; a
        // minute is then added and 60 s removed. Example: 59.6 gives ts 60, then a minute is
        // added, ts becomes 0 and timerSeconds becomes -0.4.
        int ts = Convert.ToInt32(timerSeconds);

        if (ts > 59)
        {
            timerMinutes++;
            ts -= 60;
            timerSeconds -= 60;

            // The minutes text changes only on this rollover.
            GameObject.Find("Text_TimerMinutes").GetComponent<Text>().text = timerMinutes.ToString().PadLeft(2, '0');
        }

        GameObject.Find("Text_TimerSeconds").GetComponent<Text>().text = ts.ToString().PadLeft(2, '0');

        //Spawn objects

        timeForSpawn -= Time.deltaTime;

        if (timeForSpawn < 0)
        {
            GameObject go = null;
            Vector3 startpos = new Vector3(0, 0, 0);

            System.Random rnd = new System.Random();
            // prob is 1..100, so values below 71 give a 70% chance of an obstacle and a 30% chance
            // of a potion.
            int prob = rnd.Next(1, 101);

            if (prob < 71)
            {
                int prob2 = rnd.Next(1, 101);
                // Obstacle split: 1–41 bat (41%), 42–83 spider (42%), 84–95 shelf (12%), 96–100
                // book pile (5%).
                if (prob2 < 42)
                {
                    go = bat;
                    startpos = new Vector3(11, 0.8f, 0);
                }
                else if (prob2 < 84)
                {
                    go = spider;
                    startpos = new Vector3(11, 4.6f, 0);
                }
                else if (prob2 < 96)
                {
                    go = shelf;
                    startpos = new Vector3(11, -2.4f, 0);
                }
                else
                {
                    go = bookpile;
                    startpos = new Vector3(11, -2, 0);
                }
            }
            else
            {
                int prob2 = rnd.Next(1, 101);
                // Each scenario splits potions 60% / 30% / 10%. Scenario 1 favours red, 2 favours
                // green and 3 favours purple, and the rarest colour is always the previous
                // scenario's.
                switch (scenario)
                {
                    case 1:
                        if (prob2 < 61)
                        {
                            go = redp;
                            startpos = new Vector3(11, -0.5f, 0);
                        }
                        else if (prob2 < 91)
                        {
                            go = greenp;
                            startpos = new Vector3(11, 1.1f, 0);
                        }
                        else
                        {
                            go = purplep;
                            startpos = new Vector3(11, 2.6f, 0);
                        }

                        break;

                    case 2:
                        if (prob2 < 61)
                        {
                            go = greenp;
                            startpos = new Vector3(11, 1.1f, 0);
                        }
                        else if (prob2 < 91)
                        {
                            go = purplep;
                            startpos = new Vector3(11, 2.6f, 0);
                        }
                        else {
                            go = redp;
                            startpos = new Vector3(11, -0.5f, 0);
                        }

                        break;

                    case 3:
                        if (prob2 < 61)
                        {
                            go = purplep;
                            startpos = new Vector3(11, 2.6f, 0);
                        }
                        else if (prob2 < 91)
                        {
                            go = redp;
                            startpos = new Vector3(11, -0.5f, 0);
                        }
                        else {
                            go = greenp;
                            startpos = new Vector3(11, 1.1f, 0);
                        }

                        break;
                }


            }

            // Clones the inactive template at its start position and activates the clone so its
            // scripts run; the timer then reloads from maxTimeForSpawn, which shrinks over time.
            GameObject born = Instantiate(go, startpos, Quaternion.identity);
            born.SetActive(true);
            timeForSpawn = maxTimeForSpawn;
        }

        //Scenario change

        timeForChangeScenario -= Time.deltaTime;

        if (timeForChangeScenario < 0)
        {
            // Wraps 3 back to 1; the light colour then matches the new scenario's common potion,
            // with magenta standing for purple.
            if (scenario == 3)
            {
                scenario = 1;
            }
            else
            {
                scenario++;
            }

            GameObject light = GameObject.Find("Light");
            switch (scenario)
            {
                case 1:
                    light.GetComponent<Light>().color = Color.red;
                    break;
                case 2:
                    light.GetComponent<Light>().color = Color.green;
                    break;
                case 3:
                    light.GetComponent<Light>().color = Color.magenta;
                    break;
            }

            timeForChangeScenario = 20f;
        }

        // Checked every frame: 20 or more of each colour loads scene 2.
        if (greenPotions > 19 && purplePotions > 19 && redPotions > 19)
        {
            Application.LoadLevel(2);
        }
    }

    /// <summary>
    /// Runs every 30 s: adds 0.2 to the multiplier (1.0, 1.2, 1.4) and takes 5% off the spawn
    /// interval.
    /// </summary>
    void IncrementSpeed()
    {
        multiplier += 0.2f;
        maxTimeForSpawn = maxTimeForSpawn - maxTimeForSpawn * 0.05f;
        Debug.Log("Speed multiplier is now " + multiplier + " and spawn time is now " + maxTimeForSpawn);

    }

    /// <summary>
    /// Reached from a scroll click through SendMessage; it pushes the next speed-up back by
    /// hintTime, so 12 s left becomes 17 s.
    /// </summary>
    void DecrementSpeed()
    {
        timeForIncSpeed += hintTime;

        // Restores the saved multiplier after hintTime unless the game is over by then, so any
        // speed-up made in between is undone.
        StartCoroutine(WaitHint(multiplier));

    }

    IEnumerator WaitHint(float oldMultiplier)
    {
        yield return new WaitForSeconds(hintTime);

        if (!gameOver)
        {
            multiplier = oldMultiplier;
        }

        yield return null;
    }

    /// <summary>
    /// component 0 is red, 1 is green and 2 is purple; any other value changes nothing. Each branch
    /// updates its counter text and, at the threshold, plays a meow and spawns a scroll whose name
    /// Scroll uses to pick the hint.
    /// </summary>
    void IncrementComponent(int component)
    {

        if (component == 0)
        {
            redPotions++;
            GameObject.Find("Text_RedPotions").GetComponent<Text>().text = redPotions.ToString();

            if (redPotions == potionThreshold)
            {
                AudioSource audio = GameObject.Find("Audio_Meow").GetComponent<AudioSource>();
                audio.Play();
                GameObject go = Instantiate(scroll, new Vector3(11, 1.5f, 0), Quaternion.identity);
                go.name = "scrollRed";
                go.SetActive(true);
                Debug.Log("RScroll has been created");
            }

        }
        else if (component == 1)
        {
            greenPotions++;
            GameObject.Find("Text_GreenPotions").GetComponent<Text>().text = greenPotions.ToString();

            if (greenPotions == potionThreshold)
            {
                AudioSource audio = GameObject.Find("Audio_Meow").GetComponent<AudioSource>();
                audio.Play();
                GameObject go = Instantiate(scroll, new Vector3(11, 1.5f, 0), Quaternion.identity);
                go.name = "scrollGreen";
                go.SetActive(true);
                Debug.Log("GScroll has been created");
            }
        }
        else if (component == 2)
        {
            purplePotions++;
            GameObject.Find("Text_PurplePotions").GetComponent<Text>().text = purplePotions.ToString();

            if (purplePotions == potionThreshold)
            {
                AudioSource audio = GameObject.Find("Audio_Meow").GetComponent<AudioSource>();
                audio.Play();
                GameObject go = Instantiate(scroll, new Vector3(11, 1.5f, 0), Quaternion.identity);
                go.name = "scrollPurple";
                go.SetActive(true);
                Debug.Log("PScroll has been created");
            }
        }
    }

    /// <summary>
    /// Reached through SendMessage from obstacles that touch Sbadatix or are clicked. Below zero,
    /// lives keeps falling, but the death sequence is not started again.
    /// </summary>
    void GetDamage()
    {

        AudioSource audio = GameObject.Find("Audio_Ouch").GetComponent<AudioSource>();
        audio.Play();

        lives--;
        GameObject.Find("Text_Lives").GetComponent<Text>().text = lives.ToString();

        if (lives == 0)
        {
            // A multiplier of 0 halts everything that scales by it; DeathAnimation's own step does
            // not depend on it.
            StartCoroutine(DeathAnimation());

            gameOver = true;
            multiplier = 0f;

            GameObject.Find("Text_GameOver").transform.localPosition += new Vector3(1000, 0, 0);
            GameObject.Find("Text_Kinomas").transform.localPosition += new Vector3(1000, 0, 0);
            GameObject.Find("Button_Retry").transform.localPosition += new Vector3(1000, 0, 0);
        }
    }

    /// <summary>
    /// Moves SbadaParent down for 5 frames and up for 15, then sinks it forever; the coroutine
    /// never ends by itself.
    /// </summary>
    IEnumerator DeathAnimation()
    {
        AudioSource audio = GameObject.Find("Audio_Death").GetComponent<AudioSource>();
        audio.Play();

        int frames = 0;

        // The step is taken once from the first frame's deltaTime and ignores the multiplier.
        float step = Time.deltaTime * SPEED;

        while (frames < 5)
        {
            GameObject.Find("SbadaParent").transform.position += new Vector3(0, -step, 0);
            frames++;
            yield return 1;
        }

        while (frames < 20)
        {
            GameObject.Find("SbadaParent").transform.position += new Vector3(0, step, 0);
            frames++;
            yield return 1;
        }

        while (true)
        {
            GameObject.Find("SbadaParent").transform.position += new Vector3(0, -step, 0);
            yield return 1;
        }
    }
}
