// Stand-ins for NGUI's widgets, which hold their state and draw nothing: UIWidget (colour and
// alpha), UILabel (text), UISprite and UIPanel (alpha).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget { }


public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}
