/*
 * Setting LifeTime stores it and destroys the object that many seconds later.
 */
using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour
{
	private float lifeTime;

	public float LifeTime
	{
		get { return lifeTime; }
		set
		{
			lifeTime = value;
			Destroy(gameObject, value);
		}
	}
}
