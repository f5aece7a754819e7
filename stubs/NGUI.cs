// Stand-in for NGUI's widgets: nothing is drawn; each widget prints "objectname: value" when its
// value changes, as the screen would show it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	internal T Show<T>(T old, T value, string shown){
		if (!Equals(old, value)) {
			Engine.Print(gameObject.name + ": " + shown);
		}
		return value;
	}
}

public class UILabel : UIWidget
{
	string shownText;
	public string text { get { return shownText; } set { shownText = Show(shownText, value, value); } }
}

public class UISprite : UIWidget
{
	string shownSprite;
	public string spriteName { get { return shownSprite; } set { shownSprite = Show(shownSprite, value, value); } }
}

public class UISlider : UIWidget
{
	float shownValue;
	public float sliderValue { get { return shownValue; } set { shownValue = Show(shownValue, value, value.ToString("0.##")); } }
}
