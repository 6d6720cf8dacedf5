// Stand-in for Unity's renderer: draws the screen as text, a line per active object under the canvas.
using System.IO;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine;

public static class Renderer
{
    public static Transform screen;

    public static string Draw()
    {
        var s = new StringBuilder();
        Draw(screen, "", s);
        return s.ToString();
    }

    static void Draw(Transform _t, string _indent, StringBuilder _s)
    {
        if (!_t.gameObject.activeSelf)
        {
            return;
        }
        var size = ((RectTransform)_t).sizeDelta;
        _s.Append($"{_indent}{_t.gameObject.name} {size.x}x{size.y} z{_t.localPosition.z}");
        var text = _t.GetComponent<Text>();
        if (text)
        {
            _s.Append($" \"{text.text.Replace("\n", "\\n").Replace("\t", "\\t")}\" {text.alignment} {text.font?.name} {text.color}");
            _s.Append(InputField.focused && InputField.focused.transform == _t ? " [keyboard]" : "");
        }
        var image = _t.GetComponent<Image>();
        if (image)
        {
            _s.Append($" sprite {image.sprite?.rect.width}x{image.sprite?.rect.height} {image.color}");
        }
        _s.AppendLine();
        foreach (var child in _t.children)
        {
            Draw(child, _indent + "  ", _s);
        }
    }
}

public static class ScreenCapture
{
    public static void CaptureScreenshot(string _filename) => File.WriteAllText(_filename, Renderer.Draw());
}
