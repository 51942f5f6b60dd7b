// A plain stand-in for the Unity engine's UI: an image's colour and fill, a text. Nothing is drawn.
namespace UnityEngine.UI;

public class Image : Component
{
    public Color color = Color.white;
    public float fillAmount = 1;
}

public class Text : Component
{
    public string text;
}
