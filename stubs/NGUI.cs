// Stand-in for NGUI (global namespace): the widgets, tweens and statics that the scripts use. A
// tween moves its value to the end it is played toward.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
    public float from = 0f;
    public float to = 1f;
    public float value;

    public void PlayForward() { value = to; }

    public void PlayReverse() { value = from; }
}

public class TweenRotation : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public Vector3 value;

    public void PlayForward() { value = to; }

    public void PlayReverse() { value = from; }
}

public class UILabel : MonoBehaviour
{
    public enum Effect { None, Shadow, Outline }

    public string text = "";
    public Color color = Color.white;
    public Effect effectStyle;
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UITexture : MonoBehaviour
{
    public Color color = Color.white;
    public float fillAmount = 1f;
}

public class UISprite : MonoBehaviour
{
    public Color color = Color.white;
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white;
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UIToggle : MonoBehaviour
{
    public bool value = true;

    void OnClick() { value = !value; }
}

public static class Localization
{
    public static string language = "English";
}
