// The start's scenes: each builder makes only the objects the scripts find by name or carry. Art is blank: a sprite is only its name.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Build indexes as the scripts load them: 0 menu, 1 level, 2 ritual.</summary>
    public static void Register()
    {
        Engine.scenes[0] = Menu;
        Engine.scenes[1] = Level;
        Engine.scenes[2] = Ritual;
    }

    static void Menu()
    {
        Source("Audio Source").AddComponent<AudioChangeMenu>();
        Button("ButtonStart").AddComponent<ButtonStartScript>();
        Button("ButtonExit").AddComponent<ButtonStartScript>();
    }

    static void Level()
    {
        Put("Main Camera").AddComponent<Manager>();
        Put("Touch").AddComponent<Touch>();
        // Templates stand apart from the play area; the manager turns them off and clones them at x 11.
        WithBox<Bat>("Bat", 1, 1);
        WithBox<Spider>("Spider", 1, 3.6f);
        WithBox<Shelf>("Shelf", 2, 1);
        WithBox<BookPile>("BookPile", 1, 1);
        WithBox<Scroll>("Scroll", 1, 1);
        WithBox<SpellComponent>("RedPotion", 1, 1);
        WithBox<SpellComponent>("GreenPotion", 1, 1);
        WithBox<SpellComponent>("PurplePotion", 1, 1);
        // The hero stands on the floor left of centre, 2 units tall: a shelf at y -2.4 hits it standing
        // but passes under the top of its 3-unit jump. A spider parks 3 units above it, just out of
        // reach of its 3.6-unit box; the hero rises faster than the spider follows, so a jump meets it.
        Transform hero = WithBox<Sbadatix>("Sbadatix", 1, 2).transform;
        hero.parent = Put("SbadaParent", -5, -2).transform;
        hero.localPosition = Vector3.zero;
        Put("Background1", 0).AddComponent<Background>();
        Put("Background2", 26.8f).AddComponent<Background>();
        Put("Light").AddComponent<Light>().color = Color.red;
        Put("BGM").AddComponent<AudioLowPassFilter>().enabled = false;
        Source("Audio Source").AddComponent<AudioChangeLevel>();
        foreach (string name in new[] { "Audio_CatScratch", "Audio_Wand", "Audio_ShelfHit", "Audio_GainCompo", "Audio_ShatterGlass",
            "Audio_Scroll", "Audio_Hint", "Audio_Meow", "Audio_Ouch", "Audio_Death" })
        {
            Source(name);
        }
        Label("Text_TimerMinutes", "00");
        Label("Text_TimerSeconds", "00");
        Label("Text_RedPotions", "0");
        Label("Text_GreenPotions", "0");
        Label("Text_PurplePotions", "0");
        Label("Text_Lives", "70");
        // Off screen by as much as the code moves each into view.
        Label("Text_GameOver", "", -1000);
        Label("Text_Kinomas", "", -1000);
        Button("Button_Retry", -1000).AddComponent<RetryScript>();
        Put("Image1", -1000);
        Put("Image3", -1400);
        Label("Text_Gatto1", "", -1000);
        Label("Text_Gatto2", "", -1000);
        Label("Text_Gatto3", "", -1000);
    }

    static void Ritual()
    {
        Put("Main Camera").AddComponent<Manager2>();
        string[] sprites = { "amp", "amp2", "amp3", "amp" };
        for (int i = 0; i < 4; i++)
        {
            GameObject bottle = Put("amp" + (i + 1), i * 2 - 3);
            bottle.AddComponent<Potions>();
            bottle.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprites[i] };
        }
        Label("Text_Seconds", "20");
        Put("Fischietto", -500).AddComponent<Fischia>();
        Label("Text_Hint2", "", -1000);
        Label("Text_Tapstime", "", -1000);
        Label("Text_Taps", "4", -1000);
        Label("Text_Hint3", "", -2000);
        Put("Victory", 1000);
        Put("Defeat", 1000);
        Source("Audio Source 1");
        Source("Audio Source 2").AddComponent<AudioChangeRitual>();
        Source("Audio Source V");
        Source("Audio Source D");
    }

    static GameObject Put(string name, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Source(string name)
    {
        GameObject go = Put(name);
        go.AddComponent<AudioSource>();
        return go;
    }

    static void Label(string name, string text, float x = 0)
    {
        Put(name, x).AddComponent<Text>().text = text;
    }

    static GameObject WithBox<T>(string name, float width, float height) where T : MonoBehaviour, new()
    {
        GameObject go = Put(name, 20);
        go.AddComponent<T>();
        go.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
        return go;
    }

    static GameObject Button(string name, float x = 0)
    {
        GameObject go = Put(name, x);
        go.AddComponent<UIButton>();
        return go;
    }
}

/// <summary>A UI button: a click on it sends its object the message onClick, in the frame of the press.</summary>
public class UIButton : MonoBehaviour
{
    void OnMouseDown()
    {
        gameObject.SendMessage("onClick");
    }
}
