// Stand-in for Unity's UI components (UnityEngine.UI): only the members the scripts call.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color = Color.white;
    public Sprite sprite;
    public bool preserveAspect;

    public void SetNativeSize()
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
    }
}

public class Text : Component
{
    public string text;
    public TextAnchor alignment;
    public Font font;
    public Color color = new Color(0, 0, 0);
}

// Edits the Text on its own object.
public class InputField : Component
{
    // The field that has the keyboard.
    public static InputField focused;

    public string text
    {
        get => GetComponent<Text>().text;
        set => GetComponent<Text>().text = value;
    }

    public void Select() => focused = this;
}
