/*
 * Lets the player shoot by tapping or clicking inside a screen rectangle while armed and the game
 * is not paused. Each point inside the scaled rect is cast into the scene. On an Enemy-layer hit,
 * the shooter turns toward the point on the ground plane, the hit is stored in ShootController,
 * and DoShoot fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class VATSControl : MonoBehaviour
{
	public Rect mrect;
	public float distance;
	public LayerMask layerMask;
	public ShootController sc;
    Rect rrect 
    {
        get{
			return new Rect (
			mrect.x * coef,
			mrect.y * coef,
			mrect.width * coef,
			mrect.height * coef );
		}
    }

    /// <summary>
    /// Scales from a 1024-pixel reference on the shorter screen side. At 1920x1080, coef is about
    /// 1.055, so a rect 200 wide becomes about 211 pixels.
    /// </summary>
    float coef = Mathf.Min(Screen.width, Screen.height) / 1024f;


    void Start()
    {
        coef = Mathf.Min(Screen.width, Screen.height) / 1024f;
    }


    void Update()
    {
        if (sc.isArmed && Time.timeScale > 0)
        {
            Vector3[] vs = GetTouchPosition();
            for (int i = 0; i < vs.Length; i++)
            {
                if (rrect.Contains(vs[i]))//Если палец попал в маску
                {
                    Ray ray = Camera.main.ScreenPointToRay(vs[i]);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, distance, layerMask) && hit.transform.gameObject.layer == LayerMask.NameToLayer("Enemy"))
                    {
                        Vector3 v = hit.point - sc.transform.position;
                        // Flattening the aim vector keeps the shooter upright and turns it only
                        // around the vertical axis.
                        v.y = 0;
                        sc.transform.rotation = Quaternion.LookRotation(v, Vector3.up);
                        sc.hit = hit;
                        sc.DoShoot();
                    }
                }
            }
        }
    }

    Vector3[] GetTouchPosition()
    {
        List<Vector3> points = new List<Vector3>();
        // Touches take priority over the mouse. The mouse counts only on the frame the left button
        // goes down, while each held touch counts on every frame.
        if (Input.touchCount > 0)//Если мы мобильная платформа
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                points.Add(Input.touches[i].position);
            }
        }
        else if (Input.GetMouseButtonDown(0))//Если десктопная платформа
        {
            points.Add(Input.mousePosition);
        }
        return points.ToArray();
    }
	BotController GetBotController (Transform t)
	{
		//Ищем геймобджект с компонентом BotController
		//игнорируем дочернии объекты, иди к родителям
		BotController controller = t.GetComponent<BotController>();
		if(controller == null)
		{
			controller = GetBotController(t.parent);
		}
		return controller;
	}
}
