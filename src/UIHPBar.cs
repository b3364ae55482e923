/*
 * Health bar drawn by copying itex into otex and blanking the columns past the filled fraction.
 * Setting value clamps it to 0..1, redraws, and reports a loss to NGameMenu at 0.
 */
using UnityEngine;

public class UIHPBar : MonoBehaviour
{
	private UITexture texture;
	
	private Material mat;
	
	public Texture2D itex;
	public Texture2D otex;
	
	[Range(0.0f, 1.0f)]
	float _val = 1.0f;
	public float value
	{
		get
		{
			return _val;
		}
		set
		{
			value = Mathf.Clamp01(value);
			
			_val = value;
			
			CutOff();
			
			if(value == 0)
			{
				NGameMenu.Instance.OnLost();
			}
		}
	}
	
	void Start ()
	{
		texture = GetComponent<UITexture>();
		
		for(int x=0; x<itex.width; x++)
		{
			for(int y=0; y<itex.height; y++)
			{
				otex.SetPixel(x, y, itex.GetPixel(x, y));
			}
		}
		otex.Apply();
	}
	
	void CutOff()
	{
		for(int x=0; x<itex.width; x++)
		{
			for(int y=0; y<itex.height; y++)
			{
				// Width 100 at value 0.25 keeps columns 0 to 25 and clears 26 onward.
				if( x > itex.width * value)
					otex.SetPixel(x, y, new Color(0, 0, 0, 0));
				else
					otex.SetPixel(x, y, itex.GetPixel(x, y));
			}
		}
		otex.Apply();
	}
}
