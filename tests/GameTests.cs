/*
 * Drives the game as the start does: Load resets the shared static state, registers play's scene
 * builders and loads a scene, and Type feeds lines to Play.Type, each running one or more engine
 * frames. Console output is captured, so Count can check the printed audio, log, scene and quit
 * lines. WaitFor, WaitWhile and LevelWith run frames until random spawns or slow movements arrive,
 * and they fail the test when their frame limits run out. The engine is one static world, so a
 * test must call Load before it uses Find or Manager.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads a scene with play's own builders and drives it with typed lines, as the start does.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test counts lines from an empty writer.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>Loads the scene; the ritual's scripts keep static fields across scenes, so they are set back first.</summary>
    void Load(int scene)
    {
        // The output is redirected before the scene loads, so the load's own "[scene] N" line is
        // captured and counted too.
        Console.SetOut(output);
        // Register only overwrites the three dictionary entries, so calling it again for each test
        // is harmless.
        Scenes.Register();
        // Play.Frame returns at once while quit is set, so without this reset a test run after the
        // Exit click would run no frames at all.
        Engine.quit = false;
        // Engine.Load clears only objects, coroutines, destroyed and touching, so static fields
        // like these keep whatever the last test left unless they are set here.
        Manager2.tapsRemaining = 4;
        Manager2.swipesRemaining = 3;
        Manager2.phase2 = Manager2.phase3 = Manager2.endGame = Manager2.spawnedTwo = Manager2.spawnedThree = false;
        Fischia.span1 = Fischia.span2 = Fischia.span3 = Fischia.prevClickTime = -1;
        // Engine.frame is never reset, so Time.time keeps growing from test to test; the tests
        // therefore measure every delay relative to their own waits.
        Engine.Load(scene);
    }

    /// <summary>
    /// Lines run in order, and each one finishes its frames before the next line starts.
    /// </summary>
    static void Type(params string[] lines)
    {
        foreach (string line in lines)
        {
            Play.Type(line);
        }
    }

    /// <summary>
    /// Lines are matched whole. The trailing '\r' is trimmed, so a "[audio] X plays\r" piece split
    /// from Windows-style output still equals "[audio] X plays".
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd('\r') == line);

    /// <summary>
    /// GameObject.Find skips inactive objects, so an object that is turned off reads as null here,
    /// the same as a removed one.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name);

    static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    /// <summary>
    /// This is looked up again on each use, because every Load builds a new Main Camera with its
    /// own Manager.
    /// </summary>
    static Manager Manager => Find("Main Camera").GetComponent<Manager>();

    /// <summary>Spawns are random: runs frames until an active object of that name is there.</summary>
    static GameObject WaitFor(string name)
    {
        WaitWhile(() => Find(name) == null);
        return Find(name);
    }

    /// <summary>Loads the level afresh until a clone of that name comes within 4.5 s, before anything can reach the hero.</summary>
    GameObject LevelWith(string name)
    {
        // tries == 0 forces at least one fresh load even when an object of that name is left over
        // from before. There are at most 100 loads.
        for (int tries = 0; tries < 100 && (tries == 0 || Find(name) == null); tries++)
        {
            Load(1);
            // 225 frames of 0.02 s each make the 4.5 s window.
            for (int frame = 0; frame < 225 && Find(name) == null; frame++)
            {
                // 0.02 / FrameTime rounds to exactly one frame.
                Type("wait 0.02");
            }
        }
        // IsType fails on null, so the test stops here when no load in 100 produced the clone in
        // time.
        return Assert.IsType<GameObject>(Find(name));
    }

    /// <summary>Runs frames while the condition holds, for at most 2 minutes of game time.</summary>
    static void WaitWhile(Func<bool> condition)
    {
        // 6000 frames × 0.02 s = 120 s of game time.
        for (int frame = 0; frame < 6000 && condition(); frame++)
        {
            Type("wait 0.02");
        }
        // This fails when the condition still holds after the limit, rather than letting the test
        // go on with a stale state.
        Assert.False(condition());
    }

    [Fact]
    public void Menu_MusicStartsAfter7Point15SecondsAndAnyClickOpensTheLevel()
    {
        Load(0);
        // 7.1 s is 355 frames and another 0.1 s makes 360, so the test expects the delayed music
        // to start between those two frame counts.
        Type("wait 7.1");
        Assert.Equal(0, Count("[audio] Audio Source plays"));
        Type("wait 0.1");
        Assert.Equal(1, Count("[audio] Audio Source plays"));
        // A bare click leaves pointerOver null, so only scripts that read the mouse buttons see
        // it. The load happens in that frame's EndFrame.
        Type("click");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Buttons_StartOpensTheLevel_ExitQuitsBeforeTheMenuLoadsIt_RetryOpensTheMenu()
    {
        Load(0);
        // The menu's music source loads the level on any press, so Start's own message is sent alone.
        Find("ButtonStart").SendMessage("onClick");
        // onClick only sets sceneToLoad; this one frame's EndFrame performs the load.
        Type("wait 0.02");
        Assert.Equal(1, Application.loadedLevel);
        Type("click Button_Retry");
        Assert.Equal(0, Application.loadedLevel);
        // Both Exit's quit and the music source's level load come from this press. EndFrame checks
        // quit first, so the level never loads and "[scene] 1" stays at one.
        Type("click ButtonExit");
        Assert.True(Engine.quit);
        Assert.Equal(1, Count("[quit]"));
        Assert.Equal(1, Count("[scene] 1"));
    }

    [Fact]
    public void Touch_DragLogsOnceAndLeavesIt_ClickLogsAndRemovesIt()
    {
        Load(1);
        // A drag presses over empty space, so Touch gets no OnMouseDown, only OnMouseOver during
        // the held frame.
        Type("drag Touch");
        Assert.Equal(1, Count("You are dragging the mouse through me!"));
        Assert.NotNull(Find("Touch"));
        Type("click Touch");
        Assert.Equal(1, Count("You clicked me!"));
        // Destroy takes effect in EndFrame, so the click's frames have already removed Touch by
        // now.
        Assert.Null(Find("Touch"));
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void Level_TimerSpawnsSpeedUpLightBackgroundAndLateMusic()
    {
        Load(1);
        // 31 s is 1550 frames.
        Type("wait 31");
        Assert.Equal("31", TextOf("Text_TimerSeconds"));
        Assert.Equal("00", TextOf("Text_TimerMinutes"));
        Assert.Equal(1, Count("Speed multiplier is now 1.2 and spawn time is now 0.475"));
        Assert.Contains(Engine.objects, o => o.name.EndsWith("(Clone)") && o.transform.position.x > 9);
        Assert.Equal(Color.green, Find("Light").GetComponent<Light>().color);
        float x1 = Find("Background1").transform.position.x, x2 = Find("Background2").transform.position.x;
        Assert.InRange(x1, -35, 0);
        // The two backgrounds must keep their 26.8-unit gap to 2 decimal places while they scroll.
        Assert.Equal(26.8f, x2 - x1, 2);
        Type("wait 10");
        Assert.Equal(Color.magenta, Find("Light").GetComponent<Light>().color);
        Type("wait 20");
        Assert.Equal("01", TextOf("Text_TimerMinutes"));
        Assert.Equal(Color.red, Find("Light").GetComponent<Light>().color);
        // The waits add up to 119.8 s after the load, and the next 0.2 s reaches 120 s, so late
        // music is expected in that last step.
        Type("wait 58.8");
        Assert.Equal(0, Count("[audio] Audio Source plays"));
        Type("wait 0.2");
        Assert.Equal(1, Count("[audio] Audio Source plays"));
    }

    [Fact]
    public void Hero_SpaceClickOrDragJumpsThreeUnitsAndBack_NoSecondJumpDuringOne()
    {
        Load(1);
        Transform hero = Find("Sbadatix").transform;
        // The second space comes mid-jump and must change nothing. One second after the first
        // press, the hero tops out at its rest y of -2 plus 3, which is 1.
        Type("key space", "wait 0.5", "key space", "wait 0.5");
        Assert.Equal(1, hero.position.y, 2);
        Type("wait 1.6");
        Assert.Equal(-2, hero.position.y, 2);
        // Clicking the hero sends it OnMouseDown in the press frame, and that starts the same jump
        // as space.
        Type("click Sbadatix", "wait 1");
        Assert.Equal(1, Count("Salti?"));
        Assert.Equal(1, hero.position.y, 2);
        Type("wait 1.6", "drag Sbadatix", "wait 1");
        Assert.Equal(1, hero.position.y, 2);
    }

    [Fact]
    public void BatAndSpider_DraggedOverBatDiesFree_ClickedSpiderCostsALife_BatReachingTheHeroCostsALife()
    {
        GameObject bat = LevelWith("Bat(Clone)");
        // The template sits at x 20, while the clone appears at x 11.
        Assert.Equal(new Vector3(11, 0.8f, 0), bat.transform.position);
        int lives = Manager.lives;
        // Dragging sends no OnMouseDown to the bat, only OnMouseOver while the mouse is held.
        Type("drag Bat(Clone)");
        Assert.Equal(1, Count("[audio] Audio_CatScratch plays"));
        Assert.DoesNotContain(bat, Engine.objects);
        Assert.Equal(lives, Manager.lives);

        GameObject spider = LevelWith("Spider(Clone)");
        lives = Manager.lives;
        Type("click Spider(Clone)");
        Assert.Equal(1, Count("Damaged! :("));
        Assert.DoesNotContain(spider, Engine.objects);
        Assert.Equal(lives - 1, Manager.lives);

        bat = WaitFor("Bat(Clone)");
        lives = Manager.lives;
        WaitWhile(() => Engine.objects.Contains(bat));
        // The test uses less-than, because other spawns may also reach the hero while it waits.
        Assert.True(Manager.lives < lives);
    }

    [Fact]
    public void BatAndSpider_ClickedBatCostsALife_DraggedSpiderCostsNone_ParkedSpiderStrikesTheJump()
    {
        LevelWith("Bat(Clone)");
        int lives = Manager.lives;
        Type("click Bat(Clone)");
        Assert.Equal(lives - 1, Manager.lives);

        LevelWith("Spider(Clone)");
        lives = Manager.lives;
        Type("drag Spider(Clone)");
        Assert.Equal(lives, Manager.lives);
        Assert.Equal(1, Count("[audio] Audio_CatScratch plays"));

        GameObject spider = WaitFor("Spider(Clone)");
        Transform hero = Find("Sbadatix").transform;
        // The loop waits for exact equality of x, so the spider must stop at the hero's x rather
        // than pass it.
        WaitWhile(() => spider.transform.position.x != hero.position.x);
        Assert.Equal(hero.position.y + 3, spider.transform.position.y, 2);
        Type("key space", "wait 1");
        Assert.DoesNotContain(spider, Engine.objects);
    }

    [Fact]
    public void Shelf_HitsAStandingHero_PassesUnderTheTopOfAJump()
    {
        Transform shelf = LevelWith("Shelf(Clone)").transform;
        Manager.timeForSpawn = 1e6f;
        // Boxes 2 and 1 wide overlap when |dx| × 2 < 3. With the hero at x -5, that is shelf x
        // from -3.5 to -6.5, so a jump pressed at x -2 has the hero in the air across that span.
        WaitWhile(() => shelf.position.x > -2);
        Type("key space");
        WaitWhile(() => shelf.position.x > -7);
        Assert.Equal(0, Count("[audio] Audio_ShelfHit plays"));

        shelf = LevelWith("Shelf(Clone)").transform;
        Manager.timeForSpawn = 1e6f;
        // At x -4 the shelf has entered the -3.5 overlap edge next to a standing hero.
        WaitWhile(() => shelf.position.x > -4);
        Assert.Equal(1, Count("[audio] Audio_ShelfHit plays"));
        // After the hit, the lives label must match the field.
        Assert.Equal(TextOf("Text_Lives"), Manager.lives.ToString());
    }

    [Fact]
    public void BookPile_FallsAtExactlyItsFifthClickAndIsGoneBelowMinus9()
    {
        GameObject pile = LevelWith("BookPile(Clone)");
        // Each click is two frames, a press and a release, so four clicks take eight frames.
        Type("click BookPile(Clone)", "click BookPile(Clone)", "click BookPile(Clone)", "click BookPile(Clone)");
        Assert.Equal(0, Count("[audio] Audio_Wand plays"));
        Type("click BookPile(Clone)");
        Assert.Equal(1, Count("[audio] Audio_Wand plays"));
        float lowest = 0;
        // The y of every frame is recorded until the pile is removed; the -100 bound only stops a
        // pile that falls forever.
        WaitWhile(() => Engine.objects.Contains(pile) && (lowest = pile.transform.position.y) > -100);
        Assert.InRange(lowest, -10, -9);
    }

    [Fact]
    public void Potions_DraggedOneShatters_ClickedOneCountsAndFliesOff_TheFifteenthMakesAScroll()
    {
        Load(1);
        GameObject potion = WaitFor("RedPotion(Clone)");
        Type("drag RedPotion(Clone)");
        Assert.Equal(1, Count("[audio] Audio_ShatterGlass plays"));
        // 0.56 s is 28 frames. The potion must still exist then and be gone after the 29th frame.
        Type("wait 0.56");
        Assert.Contains(potion, Engine.objects);
        Type("wait 0.02");
        Assert.DoesNotContain(potion, Engine.objects);
        Assert.Equal("0", TextOf("Text_RedPotions"));

        // 14 means this single click brings the count to 15.
        Manager.redPotions = 14;
        potion = WaitFor("RedPotion(Clone)");
        Type("click RedPotion(Clone)");
        Assert.Equal(1, Count("[audio] Audio_GainCompo plays"));
        Assert.Equal("15", TextOf("Text_RedPotions"));
        Assert.Equal(1, Count("[audio] Audio_Meow plays"));
        Assert.Equal(1, Count("RScroll has been created"));
        Vector3 scroll = Find("scrollRed").transform.position;
        Assert.Equal(11, scroll.x, 1);
        Assert.Equal(1.5, scroll.y, 1);
        Vector3 last = Vector3.zero;
        WaitWhile(() => Engine.objects.Contains(potion) && (last = potion.transform.position).y > -100);
        // The last position before removal must be exactly (-8, 8) with x scale 0.
        Assert.Equal(new Vector3(-8, 8, 0), last);
        Assert.Equal(0, potion.transform.localScale.x);
    }

    [Fact]
    public void Potions_AScrollComesOnlyWhenTheCountFirstReaches15()
    {
        Load(1);
        // Starting at 15, the click gives 16, which passes 15 without first reaching it.
        Manager.redPotions = 15;
        WaitFor("RedPotion(Clone)");
        Type("click RedPotion(Clone)");
        Assert.Equal("16", TextOf("Text_RedPotions"));
        Assert.Equal(0, Count("RScroll has been created"));
        Assert.Null(Find("scrollRed"));
    }

    [Fact]
    public void Scrolls_PutOffTheSpeedUpAndShowTheirHintsFor10Seconds()
    {
        Load(1);
        // Each count is set to 14, so one click per colour makes that colour's scroll.
        Manager.redPotions = Manager.greenPotions = Manager.purplePotions = 14;
        foreach (string colour in new[] { "Red", "Green", "Purple" })
        {
            WaitFor(colour + "Potion(Clone)");
            Type("click " + colour + "Potion(Clone)");
        }
        float speedUp = Manager.timeForIncSpeed;
        Type("click scrollRed");
        Assert.Equal(1, Count("[audio] Audio_Scroll plays"));
        // 4.9 rather than 5 leaves room for float rounding.
        Assert.True(Manager.timeForIncSpeed > speedUp + 4.9f);
        Assert.Equal(0, Find("Image1").transform.position.x);
        Assert.Equal(0, Find("Text_Gatto1").transform.position.x);
        Assert.Null(Find("scrollRed"));
        Type("click scrollGreen");
        Assert.Equal(1, Count("[audio] Audio_Hint plays"));
        Assert.True(Find("BGM").GetComponent<AudioLowPassFilter>().enabled);
        Assert.Equal(0, Find("Text_Gatto2").transform.position.x);
        Type("click scrollPurple");
        Assert.Equal(0, Find("Image3").transform.position.x);
        Assert.Equal(0, Find("Text_Gatto3").transform.position.x);
        // 10.1 s is 505 frames, just past the hints' 10 s.
        Type("wait 10.1");
        Assert.All(new[] { "Image1", "Text_Gatto1", "Text_Gatto2", "Image3", "Text_Gatto3" }, hint => Assert.Null(Find(hint)));
        Assert.False(Find("BGM").GetComponent<AudioLowPassFilter>().enabled);
    }

    [Fact]
    public void Lives_TheLastOneEndsTheGameOnce()
    {
        LevelWith("Spider(Clone)");
        Manager.lives = 1;
        int hits = Count("[audio] Audio_Ouch plays");
        // A scroll's hint is still waiting to set the speed back when the game ends.
        Find("Main Camera").SendMessage("DecrementSpeed");
        Type("click Spider(Clone)");
        Assert.Equal("0", TextOf("Text_Lives"));
        Assert.Equal(hits + 1, Count("[audio] Audio_Ouch plays"));
        Assert.Equal(1, Count("[audio] Audio_Death plays"));
        foreach (string shown in new[] { "Text_GameOver", "Text_Kinomas", "Button_Retry" })
        {
            Assert.Equal(0, Find(shown).transform.position.x);
        }
        Transform hero = Find("SbadaParent").transform;
        float background = Find("Background1").transform.position.x;
        // 0.06 s is three frames. The hero's parent must first dip below -2, then rise above it,
        // then fall past -3.
        Type("wait 0.06");
        Assert.True(hero.position.y < -2);
        Type("wait 0.3");
        Assert.True(hero.position.y > -2);
        Type("wait 1");
        Assert.True(hero.position.y < -3);
        Type("wait 4");
        // After the game ends, the background must stay where it was.
        Assert.Equal(background, Find("Background1").transform.position.x);

        WaitFor("Spider(Clone)");
        Type("click Spider(Clone)");
        // Lives may go below zero, but Death must still have played only once.
        Assert.True(Manager.lives < 0);
        Assert.Equal(1, Count("[audio] Audio_Death plays"));
        Assert.Equal(0, Find("Text_GameOver").transform.position.x);
    }

    [Fact]
    public void RitualEntry_TwentyOfEachColourLoadsTheRitual()
    {
        Load(1);
        // This click brings red to 20 to match the others, and the ritual loads at the end of that
        // frame.
        Manager.redPotions = 19;
        Manager.greenPotions = Manager.purplePotions = 20;
        WaitFor("RedPotion(Clone)");
        Type("click RedPotion(Clone)");
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void Ritual_RightBottlesRhythmAndSwipesWin()
    {
        Load(2);
        // Text_Seconds starts at "20", so after 5 s it should read 15.
        Type("click amp1", "click amp2", "click amp2", "click amp4", "wait 5");
        Assert.Equal("15", TextOf("Text_Seconds"));
        string[] bottles = { "amp2", "amp", "amp3", "amp2" };
        Assert.Equal(bottles, new[] { "amp1", "amp2", "amp3", "amp4" }.Select(b => Find(b).GetComponent<SpriteRenderer>().sprite.name));
        // 15.1 s more makes 20.1 s in all; the bottles must then ignore clicks, and this click is
        // the first tap.
        Type("wait 15.1", "click amp3");
        Assert.Equal("amp3", Find("amp3").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(0, Find("Fischietto").transform.position.x);
        Assert.Equal("3", TextOf("Text_Taps"));
        // The three remaining taps come 1, 0.5 and 0.5 s apart, taking Taps from 3 to 0.
        Type("wait 1", "click", "wait 0.5", "click", "wait 0.5", "click");
        Assert.Equal("0", TextOf("Text_Taps"));
        Assert.Equal(0, Find("Text_Hint3").transform.position.x);
        Type("wait 17.5");
        Assert.Equal(0, Count("[audio] Audio Source 2 plays"));
        Type("wait 0.1");
        Assert.Equal(1, Count("[audio] Audio Source 2 plays"));
        // Each swipe is a press at y 270, then held and released at 470.
        Type("swipe up", "swipe up", "wait 0.1");
        Assert.Equal(1, Count("Corretto! :)"));
        Assert.Equal(0, Find("Victory").transform.position.x);
        Assert.Equal(1, Count("[audio] Audio Source 2 stops"));
        Assert.Equal(1, Count("[audio] Audio Source V plays"));
    }

    /// <summary>
    /// The three cases lose in three ways: amp4 left unclicked, taps 1 s apart, and a first swipe
    /// down.
    /// </summary>
    [Theory]
    [InlineData("click amp1,click amp2,click amp2", "1 0.5 0.5", "up up")]
    [InlineData("click amp1,click amp2,click amp2,click amp4", "1 1 1", "up up")]
    [InlineData("click amp1,click amp2,click amp2,click amp4", "1 0.5 0.5", "down up")]
    public void Ritual_WrongBottlesRhythmOrSwipesLose(string bottleClicks, string gaps, string swipes)
    {
        Load(2);
        // Split gives the params array, so each bottle click runs as its own line.
        Type(bottleClicks.Split(','));
        // The bare click after 20.1 s is the first tap, and each gap below precedes one more,
        // making four taps in all.
        Type("wait 20.1", "click");
        foreach (string gap in gaps.Split(' '))
        {
            Type("wait " + gap, "click");
        }
        foreach (string swipe in swipes.Split(' '))
        {
            Type("swipe " + swipe);
        }
        Type("wait 0.1");
        Assert.Equal(1, Count("Sbagliato! :("));
        Assert.Equal(0, Find("Defeat").transform.position.x);
        Assert.Equal(1, Count("[audio] Audio Source D plays"));
    }
}
