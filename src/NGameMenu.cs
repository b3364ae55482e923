/*
 * Instance holds the last menu awoken; OnLost and OnWon show their panel and set timeScale to 0,
 * halting FixedUpdate and physics.
 */
using UnityEngine;

public class NGameMenu : MonoBehaviour
{
	public static NGameMenu Instance;

	public UIWidget lostPanel;
	public UIWidget wonPanel;

	void Awake()
	{
		Instance = this;
	}

	public void OnLost()
	{
		lostPanel.gameObject.SetActive(true);
		Time.timeScale = 0;
	}

	public void OnWon()
	{
		wonPanel.gameObject.SetActive(true);
		Time.timeScale = 0;
	}
}
