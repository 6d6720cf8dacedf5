using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The singletons are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    // A new scene, then the typed lines; returns the last screen.
    static string Play(params string[] _lines)
    {
        Program.Build();
        return Do(_lines);
    }

    static string Do(params string[] _lines) => _lines.Aggregate(Renderer.Draw(), (_screen, _line) => Program.Do(_line));
    static void Shows(string _screen, params string[] _parts) => Assert.All(_parts, _p => Assert.Contains(_p, _screen));
    static void Hides(string _screen, params string[] _parts) => Assert.All(_parts, _p => Assert.DoesNotContain(_p, _screen));

    [Fact]
    public void StartShowsTheArtboardEditorOnAnEmptyArtboard()
    {
        string screen = Play();
        Shows(screen, "Artboard 1080x1080", "ArtboardEditor");
        Hides(screen, "Clone", "TextEditor");
        Assert.True(UIManager.Instance.isLoadingCompleted);
    }

    [Fact]
    public void TextAndQuoteAddTextsWithTheAuthorAfterABlankLine()
    {
        Shows(Play("text", "quote Be kind|Anon", "quote Alone|"), "TextEditor", "z-1 \"Your Thought\"", @"""Be kind\n\n \t\t - Anon""", "z-3 \"Alone\"", "LayerText(Clone) 0x0 z0 \"Alone\"");
    }

    [Fact]
    public void NewTextAndNewImageDropTheSelection()
    {
        Shows(Play("text", "newtext", "color 1 0 0"), "sprite x Color { r = 1, g = 0");
        Shows(Play("text", "newimage"), "TabImage", "ImageDB");
    }

    [Fact]
    public void ImageFromTheLibraryTakesItsOwnOrTheArtboardSize()
    {
        string screen = Play("newimage", "image 200 100", "image 200 100 full");
        Shows(screen, "ImageEditor", "Image(Clone) 200x100 z-1", "Image(Clone) 1080x1080 z-2", "LayerImage(Clone)");
        Hides(screen, "ImageDB");
    }

    [Fact]
    public void PhotoAddsItsTextureAndACancelledPickAddsNothing()
    {
        Shows(Play("text", "photo"), "TextEditor");
        Hides(Do(), " Image(Clone)");
        Shows(Do("photo 300 400"), "ImageEditor", "Image(Clone) 500x500 z-2 sprite 300x400");
    }

    [Fact]
    public void SelectShowsItsEditorAndTheNextButtonActsOnIt()
    {
        string screen = Play("text", "image 2 2", "select 0", "left");
        Shows(screen, "TextEditor", "Thought\" MiddleLeft Sans");
        Hides(screen, "ImageEditor");
        Shows(Do("photo 3 4", "select 1", "full"), "ImageEditor", "Image(Clone) 1080x1080 z-2");
    }

    [Fact]
    public void TextAlignsTakesTheKeyboardAndChangesFont()
    {
        Shows(Play("text", "left"), "Thought\" MiddleLeft");
        Shows(Do("right"), "Thought\" MiddleRight");
        Shows(Do("center", "edit", "type New words", "font Serif"), "\"New words\" MiddleCenter Serif Color { r = 0, g = 0, b = 0, a = 1 } [keyboard]");
    }

    [Fact]
    public void SwatchColoursTheTextOrPictureElseTheArtboard()
    {
        Shows(Play("color 1 0 0", "text", "color 0 1 0", "image 2 2", "color 0 0 1"), "sprite x Color { r = 1, g = 0", "Sans Color { r = 0, g = 1", "sprite 2x2 Color { r = 0, g = 0, b = 1");
    }

    [Fact]
    public void FullResizesThePictureToTheArtboard()
    {
        Shows(Play("image 200 100", "full"), "Image(Clone) 1080x1080 z-1");
    }

    [Fact]
    public void BackAndFrontMoveOneLayerWithZFromTheIndex()
    {
        Shows(Play("text", "text", "quote Top", "back"), "z-2 \"Top\"");
        Shows(Do("front", "front"), "z-3 \"Top\"");
        Shows(Do("select 0", "back"), "z-1 \"Your Thought\"");
    }

    [Fact]
    public void DeleteClearAndLoadEmptyTheArtboard()
    {
        string screen = Play("text", "image 2 2", "delete");
        Shows(screen, " Text(Clone)");
        Hides(screen, " Image(Clone)");
        Hides(Do("text", "clear"), " Text(Clone)");
        Hides(Do("text", "text", "load"), " Text(Clone)");
        Shows(Do("delete", "text"), "Artboard", " Text(Clone)");
    }

    [Fact]
    public void ShareSavesTheArtboardThenShowsWatermarkAndShare()
    {
        var before = Directory.GetFiles(Application.persistentDataPath);
        Shows(Play("text", "share"), "Watermark", "Share");
        string image = File.ReadAllText(Assert.Single(Directory.GetFiles(Application.persistentDataPath).Except(before)));
        Shows(image, "Your Thought");
        Hides(image, "ArtboardEditor", "Watermark");
    }

    [Fact]
    public void EscapeClosesTheSidePanelThenTheLibraryThenAsksToQuit()
    {
        Hides(Play("menu", "escape"), "SidePanel", "PopupQuit");
        Hides(Do("newimage", "escape"), "ImageDB", "PopupQuit");
        Shows(Do("text", "escape"), "PopupQuit", "ArtboardEditor");
        Hides(Do("no"), "PopupQuit");
        Assert.False(Engine.quit);
        Do("escape", "yes");
        Assert.True(Engine.quit);
    }
}
