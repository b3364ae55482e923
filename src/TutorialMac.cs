/*
 * Shows timed on-screen hints through a static Instance. Each public trigger starts ShowAdvise
 * with a localized message and its type, which displays it for adviseDelay seconds. isAvailable
 * returns false, so the text and texture are disabled at Start and ShowAdvise shows nothing.
 */
using UnityEngine;
using System.Collections;

public class TutorialMac : MonoBehaviour 
{
	public static TutorialMac Instance;
	
	public enum adviseType
	{
		pistol,
		ak,
		car,
		fuel,
		none
	}
	
	bool isAvailable
	{
		get
		{
			return (false);
		}
	}
	
	public GUIText adviserText;
	public GUITexture adviserTexture;
	
	public adviseType currentType;
	
	float adviseDelay = 5.0f;
	
	void Awake()
	{
		Instance = this;
	}

	void Start ()
	{
		adviserText.enabled 	= isAvailable;
		adviserTexture.enabled 	= isAvailable;
		
		// StartCoroutine by name passes a single argument, so text and type are packed into one
		// object array.
		StartCoroutine("ShowAdvise", new object[] { Localizator.GetString("Press [1] to equip colt"),  adviseType.pistol});
	}
	
	IEnumerator ShowAdvise(object[] obj)
	{
		if(isAvailable)
		{
			string text 		= (string)obj[0];
			adviseType type 	= (adviseType)obj[1];
			
			adviserText.enabled 	= true;
			adviserTexture.enabled 	= true;
			
			adviserText.text = text;
			currentType = type;
			
			yield return new WaitForSeconds(adviseDelay);
			// Clears only if no newer hint replaced this one during the wait.
			if(currentType == type)
			{
				adviserText.text = string.Empty;
				adviserText.enabled 	= false;
				adviserTexture.enabled 	= false;
				currentType = adviseType.none;
			}
		}
	}
	
	public void GotAK()
	{
		StartCoroutine("ShowAdvise",  new object[] {Localizator.GetString("Press [2] to equip rifle"), adviseType.ak});
	}
	
	public void GettingToCar()
	{
		StartCoroutine("ShowAdvise",  new object[] {Localizator.GetString("Press [E] to enter/exit car"), adviseType.car});
	}
	
	public void GotFuel()
	{
		StartCoroutine("ShowAdvise",  new object[] {Localizator.GetString("Collect all fuel!!"), adviseType.fuel});
	}

	void Update ()
	{
		
	}
}
