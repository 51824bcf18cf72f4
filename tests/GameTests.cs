/*
 * Runs the game through Program.Start, Do and Tap on the stub engine, then checks scene objects,
 * sprite names, PlayerPrefs, saved photos and captured console output. Each test gets a fresh
 * temporary folder as persistentDataPath, with the home scene built there, and Dispose deletes
 * that folder. Do runs fifty frames after a handler, while Tap followed by Frames lets a test look
 * at moments in between.
 */
using SkiaSharp;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is: the tests share one class so they run one at a time.
public class GameTests : IDisposable
{
    static readonly string[] Kinds = { "hair", "dress", "flower", "gloves", "shoes", "jewellery", "taj" };
    static readonly string[] Handlers = { "OnHair", "OnDress", "OnFlower", "OnGloves", "OnShoes", "Onjewellery", "OnTaj" };
    readonly string dir = Directory.CreateTempSubdirectory().FullName;
    readonly StringWriter output = new();

    public GameTests()
    {
        // Everything the stubs print is collected here for the Contains checks: startActivity,
        // OpenURL and a handler's exception.
        Console.SetOut(output);
        Boot();
    }

    public void Dispose() => Directory.Delete(dir, true);

    void Boot()
    {
        // Engine.Open clears every object, so without this the static could still hold a manager
        // from an earlier boot or test; sleepTimeout is zeroed so a test can see the game set it
        // again.
        MusicManager.instance = null;
        Screen.sleepTimeout = 0;
        Program.Start(dir);
    }

    static T Find<T>() where T : class => Engine.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);
    static GameObject Named(string name) => Engine.Objects.First(o => o.name == name);
    static string Slot(string kind) => Named(kind).GetComponent<Image>().sprite.name;
    /// <summary>
    /// Panels start hidden, so this lists only the panels a handler has shown, by names such as
    /// "dress panel".
    /// </summary>
    static string[] OpenPanels() => Engine.Objects.Where(o => o.activeInHierarchy && o.name.EndsWith(" panel")).Select(o => o.name).ToArray();

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    [Fact]
    public void FirstStartTurnsMusicOnOnceAndALaterStartKeepsItOff()
    {
        Assert.Equal("MusicOn", Find<HomeManager>().MusicButton.sprite.name);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Program.Do("OnMusic");
        // Booting again reuses the same folder, so the second start reads the Music=0 that OnMusic
        // wrote.
        Boot();
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Assert.Equal("MusicOff", Find<HomeManager>().MusicButton.sprite.name);
    }

    [Fact]
    public void MusicTogglesTheSettingTheMusicAndTheClicks()
    {
        var music = MusicManager.instance.musicSource;
        var click = Find<HomeManager>().GetComponent<AudioSource>();
        Program.Do("OnMusic");
        Assert.Equal((0, 0f, 0f, "MusicOff"), (PlayerPrefs.GetInt("Music"), music.volume, click.volume, Find<HomeManager>().MusicButton.sprite.name));
        Program.Do("OnMusic");
        Assert.Equal((1, 0.6f, 1f, "MusicOn"), (PlayerPrefs.GetInt("Music"), music.volume, click.volume, Find<HomeManager>().MusicButton.sprite.name));
        Program.Do("OnMusic");
        // The third toggle turns music off again, and the click source rebuilt in the dress-up
        // scene must come up muted.
        Program.Do("OnPlay");
        Assert.Equal(0, Find<GameManager>().GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void PlayLoadsTheDressUpSceneOnceTheClickHasPlayed()
    {
        Program.Tap("OnPlay");
        // Each frame adds 0.02 s. After 14 frames (0.28 s) the load is not yet done, which is
        // under the 0.3 s click; after 16 frames (0.32 s) scene 1 is built.
        Frames(14);
        Assert.Equal(0, Engine.Scene);
        Frames(2);
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Program.Do("OnRate");
        Assert.Contains("OpenURL market://details?id=com.example.dressupgame", output.ToString());
    }

    [Fact]
    public void BackOnTheHomeScreenQuits()
    {
        Program.Do("back");
        Assert.True(Application.Quitted);
    }

    [Fact]
    public void TheFirstMusicManagerSurvivesSceneLoadsAlone()
    {
        var first = MusicManager.instance;
        Program.Do("OnPlay");
        Program.Do("OnHome");
        Assert.Equal(0, Engine.Scene);
        // Objects not marked Kept are dropped on a scene change, and the home scene builds a new
        // Music object, so only the first manager may be left.
        Assert.Equal(new[] { first }, Engine.Objects.Select(o => o.GetComponent<MusicManager>()).Where(m => m != null));
    }

    [Fact]
    public void EachMenuShowsOnlyItsPanelAndCloseHidesAll()
    {
        Program.Do("OnPlay");
        foreach (var kind in Kinds)
        {
            Program.Do("On" + char.ToUpper(kind[0]) + kind[1..] + "Manu");
            Assert.Equal(new[] { kind + " panel" }, OpenPanels());
        }
        Program.Do("OnClose");
        Assert.Empty(OpenPanels());
    }

    [Fact]
    public void ItemsDressTheBrideAndAnIndexOutsideTheListIsPrintedAndPlayGoesOn()
    {
        Program.Do("OnPlay");
        foreach (var (handler, kind) in Handlers.Zip(Kinds))
        {
            Program.Do(handler + " 2");
            Assert.Equal(kind + " 2", Slot(kind));
        }
        // Index 4 is past the four sprites per slot; Tap prints the exception's type, and the next
        // command still works.
        Program.Do("OnHair 4");
        Assert.Contains("ArgumentOutOfRangeException", output.ToString());
        Program.Do("OnHair 3");
        Assert.Equal("hair 3", Slot("hair"));
    }

    [Fact]
    public void ResetPutsBackTheStartSpritesAndLeavesThePanels()
    {
        Program.Do("OnPlay");
        Program.Do("OnDressManu");
        foreach (var handler in Handlers)
            Program.Do(handler + " 1");
        Program.Do("OnReset");
        Assert.All(Kinds, kind => Assert.Equal(kind + " start", Slot(kind)));
        Assert.Equal(new[] { "dress panel" }, OpenPanels());
    }

    [Fact]
    public void HomeAndBackReturnHomeAndGalleryOpensTheGallery()
    {
        Program.Do("OnPlay");
        Program.Do("back");
        Assert.Equal(0, Engine.Scene);
        Program.Do("OnPlay");
        Program.Do("OnHome");
        Assert.Equal(0, Engine.Scene);
        Program.Do("OnPlay");
        Program.Do("OnGallery");
        Assert.Equal(12, Engine.Scene);
    }

    [Fact]
    public void ShareStartsTheSendIntentAndClicks()
    {
        Program.Tap("OnShare");
        // Tap runs no frames, so the 0.3 s click is still playing.
        Assert.True(Find<HomeManager>().GetComponent<AudioSource>().isPlaying);
        // The Android stub records each call in order and turns constant names into strings such
        // as android.intent.action.SEND.
        Assert.Contains("startActivity android.content.Intent setAction(android.intent.action.SEND) setType(text/plain) "
            + "putExtra(android.intent.extra.SUBJECT, knife Hit) "
            + "putExtra(android.intent.extra.TEXT, https://play.google.com/store/apps/details?id=com.example.dressupgame)", output.ToString());
    }

    [Fact]
    public void PhotoHidesTheMenuSavesAJpegOfTheScreenAndPlaysTheCamera()
    {
        // Music goes off first so the camera source's volume can be checked at 0.
        Program.Do("OnMusic");
        Program.Do("OnPlay");
        Program.Tap("OnPhoto");
        var camera = Named("taj").GetComponent<AudioSource>();
        Assert.Equal((0f, true), (camera.volume, camera.isPlaying));
        // At 0.18 s of engine time the menu and panels are still hidden for the shot; by 0.22 s
        // they are back.
        Frames(9);
        Assert.False(Named("Menu").activeSelf || Named("Panels").activeSelf);
        Frames(2);
        Assert.True(Named("Menu").activeSelf && Named("Panels").activeSelf);
        Program.Do("OnPhoto");
        // The stub puts a tick count in each file name, so the two shots don't overwrite each
        // other.
        var photos = Directory.GetFiles(Path.Combine(dir, "ModelWedding"), "*.jpeg");
        Assert.Equal(2, photos.Length);
        using var codec = SKCodec.Create(photos[0]);
        // The stub encodes a blank frame of the screen size when the area it gets has zero width.
        Assert.Equal((SKEncodedImageFormat.Jpeg, Screen.width, Screen.height), (codec.EncodedFormat, codec.Info.Width, codec.Info.Height));
    }

    [Fact]
    public void GalleryWithoutPhotosStaysEmptyAndLogs()
    {
        Program.Do("OnPlay");
        Program.Do("OnGallery");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "tile(Clone)");
        Assert.Contains("DirectoryNotFoundException", output.ToString());
    }

    [Fact]
    public void GalleryShowsATilePerPhotoAndBackStaysInTheDressUpScene()
    {
        Program.Do("OnPlay");
        Program.Do("OnPhoto");
        Program.Do("OnPhoto");
        Program.Do("OnGallery");
        var tiles = Engine.Objects.Where(o => o.name == "tile(Clone)").ToList();
        Assert.Equal(2, tiles.Count);
        Assert.All(tiles, tile => Assert.Equal((Named("Grid").transform, Screen.width, Screen.height),
            (tile.transform.parent, tile.GetComponent<Image>().sprite.texture.width, tile.GetComponent<Image>().sprite.texture.height)));
        Program.Do("back");
        // Back from the gallery lands in dress-up, scene 1, not home.
        Assert.Equal(1, Engine.Scene);
    }
}
