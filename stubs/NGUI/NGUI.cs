// Stand-in for NGUI (Tasharen Entertainment): widgets that keep their state, NGUITools, tweens that reach their end value at once.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount = 1f;
	public Color color = Color.white;
}

public class UIToggle : MonoBehaviour
{
	public bool value;

	public bool isChecked
	{
		get { return value; }
	}
}

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public static class NGUITools
{
	public static float soundVolume = 1f;

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

public class TweenScale : MonoBehaviour
{
	/// <summary>
	/// Jumps straight to scale and ignores duration; NGUI's Begin tweens over the duration and
	/// returns the tween component.
	/// </summary>
	public static void Begin(GameObject go, float duration, Vector3 scale)
	{
		go.transform.localScale = scale;
	}
}

public class TweenColor : MonoBehaviour
{
	public static void Begin(GameObject go, float duration, Color color)
	{
		go.GetComponent<UISprite>().color = color;
	}
}

public class TweenTransform : MonoBehaviour
{
	public static void Begin(GameObject go, float duration, Transform from, Transform to)
	{
		go.transform.position = to.position;
	}
}
