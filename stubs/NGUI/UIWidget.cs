// Stand-in for NGUI's UIWidget, UITexture, UILabel and UIRoot: not the real package.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public int absolute;
	}

	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UITexture : UIWidget
{
	public float alpha = 1;
	public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UILabel : UIWidget
{
	public string text;
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}
