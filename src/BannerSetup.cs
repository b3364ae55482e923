/*
 * Lays out the menu at startup from AppSettings.Banner. With a banner, it shows the banner widget
 * and offsets the menu and user bottom anchors and the banner's top anchor by 16% of the UIRoot's
 * manual height (720 gives 115). Without one, it zeroes those offsets and hides the banner.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour
{
	public UIWidget menuWidget;
	public UIWidget bannerWidget;
	public UIWidget userWidget;
	
	public UIRoot uiRoot;
	
	void Awake()
	{
		menuWidget.gameObject.SetActive(true);
		
		if(AppSettings.Banner)
		{
			ShowBanner();
		}
		else
		{
			HideBanner();
		}

	}
	
	void ShowBanner()
	{
		int w = (int)(uiRoot.manualHeight * 0.16f);
		
		bannerWidget.gameObject.SetActive(true);
		
		menuWidget.bottomAnchor.absolute = w;
		userWidget.bottomAnchor.absolute = w;
		bannerWidget.topAnchor.absolute = w;
	}
	
	void HideBanner()
	{
		menuWidget.bottomAnchor.absolute = 0;
		userWidget.bottomAnchor.absolute = 0;
		bannerWidget.topAnchor.absolute = 0;
		bannerWidget.gameObject.SetActive(false);
	}
}
