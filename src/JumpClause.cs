/*
 * Handles an attacker's final approach to its target. Within maxDistance on the ground plane it
 * sets the "Jump" Bool once, turns off the CharacterController, and pulls itself toward the target
 * while the Jump state plays. Close contact calls the lose screen. Before that, warning sounds
 * play on cooldowns as the gap shrinks. Start also sets the global Time.timeScale.
 */
using UnityEngine;

public class JumpClause : MonoBehaviour
{
	public CharacterController ctrl;
	public Animator animator;//Кеширование компонента "аниматор"
	public float maxDistance = 4.2f;
	public float minDistance = 1f;
	public Transform target;
	public float speed = 5;
	public float timeScale = 1f;
	public float distance;
	bool end;

	public bool endGame = true;

	public float stressfulDistance = 20f;
	float stressfulTime;
	public float stressfulLength = 14;
	public string stressfulSoundName = "stressful";

	public float nearDistance = 12f;
	float nearTime;
	public float nearLength = 6;
	public string nearSoundName = "near";

	public float screamTime = 0;
	public string screamSoundName = "scream";

	void Start()
	{
        if (ctrl == null)
        {
            ctrl = GetComponent<CharacterController>();
        }
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        
		Time.timeScale = timeScale;
	}

	void Update()
	{
		var p1 = target.position;
		var p2 = transform.position;
		// Heights are zeroed so the distance is measured across the ground only.
		p1.y = 0;
		p2.y = 0;
		distance = Vector3.Distance (p1,p2);
		if (!end) 
		{
			// The branches are tried in order and only one runs. Inside nearDistance (12) the near
			// sound takes priority, and the stressful sound is skipped even when its cooldown has
			// expired.
			if (distance < maxDistance) 
			{
				animator.SetBool ("Jump", true);
				end = true;
				if (ctrl != null) 
				{
					ctrl.enabled = false;
				}
			} 
			else if (distance < nearDistance && Time.time > nearTime) 
			{
				nearTime = Time.time + nearLength;
				SoundPlayer.PlaySound (nearSoundName);
			}
			else if (distance < stressfulDistance && Time.time > stressfulTime) 
			{
				stressfulTime = Time.time + stressfulLength;
				SoundPlayer.PlaySound (stressfulSoundName);
			}
		} 
		else 
		{
			if (distance > minDistance)
            {
				if (animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"))
                {
					// Lerp with speed * deltaTime closes a fixed fraction of the remaining gap
					// each frame. At speed 5 and 60 fps that is about 8%, so the lunge slows as it
					// arrives.
					transform.position = Vector3.Lerp(transform.position , target.position , speed * Time.deltaTime);
					transform.LookAt (target);
					target.LookAt (transform);

					if (Time.time > screamTime) {
						// Moves the next allowed scream 999 seconds ahead, so the following frames
						// of the lunge skip it.
						screamTime = Time.time + 999;
						SoundPlayer.PlaySound (screamSoundName);
					}
				}
			} 
			else if (endGame)
            {
				NGameMenu.Instance.OnLost ();
			}
		}
	}
}
