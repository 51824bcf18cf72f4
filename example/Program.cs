// Plays Unity's part: builds the scenes from the project's components and taps their buttons.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game with no window: Start builds the home scene in a save folder, then Do handles
/// each input line, either by calling a handler or by pressing back, runs the stub engine and
/// prints the active objects.
/// </summary>
public static class Program
{
    static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "save");
        string line;
        // Stops at the end of input, or once a handler has called Application.Quit, which sets
        // Quitted.
        while (!Application.Quitted && (line = Console.ReadLine()) != null)
            Console.WriteLine(Do(line));
    }

    public static void Start(string dir)
    {
        // PlayerPrefs and screenshots are written under this path, so each run or test keeps its
        // own settings and photos.
        Application.persistentDataPath = Path.GetFullPath(dir);
        Directory.CreateDirectory(dir);
        Engine.Scenes[0] = Home;
        Engine.Scenes[1] = DressUp;
        Engine.Scenes[12] = Gallery;
        // Open empties the object list and builds the home scene; this one Frame runs every Start
        // and Update before the first command is read.
        Engine.Open(0);
        Engine.Frame();
    }

    // A button's handler with its int, or "back"; then one second of frames and one line of screen.
    public static string Do(string line)
    {
        if (line == "back")
        {
            // Escape is held for exactly one frame. Frame copies Held into the current keys, so
            // GetKeyDown sees it there, and the first frame of the loop below sees GetKeyUp.
            Input.Held.Add(KeyCode.Escape);
            Engine.Frame();
            Input.Held.Remove(KeyCode.Escape);
        }
        else
            Tap(line);
        // At 0.02 s per frame, delayed scene loads, clicks and coroutines of up to about a second
        // finish before printing; a quit stops the loop early.
        for (int i = 0; i < 50 && !Application.Quitted; i++)
            Engine.Frame();
        // Objects print in list order, and an Image with a sprite prints as name=sprite, for
        // example hair=hair start.
        return Engine.Scene + ": " + string.Join(", ", Engine.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.name + (o.GetComponent<Image>()?.sprite is Sprite s ? "=" + s.name : "")));
    }

    public static void Tap(string line)
    {
        var words = line.Split(' ');
        // Each object is checked through its first MonoBehaviour only, and the first one with a
        // public method of that name wins.
        var button = Engine.Objects.Select(o => o.GetComponent<MonoBehaviour>())
            .FirstOrDefault(b => b?.GetType().GetMethod(words[0]) != null);
        if (button == null)
        {
            Console.WriteLine("no button " + words[0]);
            return;
        }
        try
        {
            // The remaining words become int arguments, so "OnHair 2" calls OnHair(2).
            button.GetType().GetMethod(words[0]).Invoke(button, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
        }
        catch (TargetInvocationException e)
        {
            // The handler's exception is printed and swallowed, so the next command still runs.
            Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
    }

    static void Home()
    {
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = Clip("music", 180);
        music.AddComponent<MusicManager>();
        var home = new GameObject("Home");
        home.AddComponent<AudioSource>().clip = Clip("click", 0.3f);
        var manager = home.AddComponent<HomeManager>();
        manager.MusicButton = Image("MusicButton", null, null);
        manager.MusicOn = new Sprite { name = "MusicOn" };
        manager.MusicOff = new Sprite { name = "MusicOff" };
    }

    static void DressUp()
    {
        var game = new GameObject("Game");
        game.AddComponent<AudioSource>().clip = Clip("click", 0.3f);
        var manager = game.AddComponent<GameManager>();
        var menu = new GameObject("Menu");
        var panels = new GameObject("Panels");
        var bride = new GameObject("Bride").transform;
        manager.Object = new List<GameObject> { menu, panels };
        (manager.HairCanvas, manager.Hair, manager.HairSprite) = Item("hair", panels.transform, bride);
        (manager.DressCanvas, manager.Dress, manager.DressSprite) = Item("dress", panels.transform, bride);
        (manager.FlowerCanvas, manager.Flower, manager.FlowerSprite) = Item("flower", panels.transform, bride);
        (manager.GlovesCanvas, manager.Gloves, manager.GlovesSprite) = Item("gloves", panels.transform, bride);
        (manager.ShoesCanvas, manager.Shoes, manager.ShoesSprite) = Item("shoes", panels.transform, bride);
        (manager.jewelleryCanvas, manager.Jewellery, manager.jewellerySprite) = Item("jewellery", panels.transform, bride);
        (manager.TajCanvas, manager.Taj, manager.TajSrite) = Item("taj", panels.transform, bride);
        // The camera sound sits on the taj slot's object, not on Game.
        manager.Taj.gameObject.AddComponent<AudioSource>().clip = Clip("camera", 0.5f);
    }

    /// <summary>
    /// Makes one clothing slot: a hidden panel under Panels, an Image under the bride showing
    /// "&lt;kind&gt; start", and four choices named "&lt;kind&gt; 0" to "&lt;kind&gt; 3".
    /// </summary>
    static (GameObject, Image, List<Sprite>) Item(string kind, Transform panels, Transform bride)
    {
        var panel = new GameObject(kind + " panel");
        panel.transform.parent = panels;
        panel.SetActive(false);
        var items = Enumerable.Range(0, 4).Select(i => new Sprite { name = kind + " " + i }).ToList();
        return (panel, Image(kind, bride, new Sprite { name = kind + " start" }), items);
    }

    static void Gallery()
    {
        var gallery = new GameObject("Gallery").AddComponent<GridScript>();
        gallery.Grid = new GameObject("Grid");
        // Taking the tile out of Objects keeps it out of Frame and out of the printed screen;
        // Instantiate adds its copies back through the GameObject constructor.
        gallery.Images = Image("tile", null, null).gameObject;
        // The tile is a prefab, an asset that is not in the scene.
        Engine.Objects.Remove(gallery.Images);
    }

    static Image Image(string name, Transform parent, Sprite sprite)
    {
        var image = new GameObject(name).AddComponent<Image>();
        image.transform.parent = parent;
        image.sprite = sprite;
        return image;
    }

    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };
}
