/*
 * Drives an enemy's attack animation from how far it is from a target, and drains a shared health
 * bar when a hit lands. Start fills in any unset references. Update measures the ground-plane
 * distance each frame, sets the Attack animator flag inside attackDistance, and sets the wandering
 * component's aim flag inside chaseDistance. DoAttackPlayer applies the damage.
 */
using UnityEngine;

/// <summary>
/// Класс проигрывания анимации атаки
/// </summary>
public class AttackClause : MonoBehaviour
{
    public Animator animator;

    public Wandering wandering;

    public Transform target;

    public float distance;

    public UIHPBar hpbar;

    public float chaseDistance = 10f;

    public float attackDistance = 0.8f;

    private void Start()
    {
        if (hpbar == null)
        {
            hpbar = FindObjectOfType<UIHPBar>();
        }
        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }
        if (wandering == null)
        {
            wandering = GetComponent<Wandering>();
        }
        // Without an explicit target, it takes the wandering component's target, then falls back
        // to a ShootController on this same object.
        if (target == null)
        {
            if (wandering.target != null)
            {
                target = wandering.target;
            }
            else
            {
                var sc = GetComponent<ShootController>();
                if (sc != null)
                {
                    target = sc.transform;
                }
            }
        }
    }

    private void Update()
    {
        if (target == null)
        {
            return;
        }
        Vector3 pos = target.position;
        // Zeroing both heights means only horizontal distance counts toward attacking or chasing.
        pos.y = 0;

        Vector3 enemy = transform.position;
        enemy.y = 0;

        distance = Vector3.Distance(pos, enemy);

        animator.SetBool("Attack", distance < attackDistance);

        wandering.isAimed = distance < chaseDistance;
    }

    public void DoAttackPlayer()
    {
        // This check uses full 3D distance, unlike Update, and the sound plays whether or not the
        // hit lands.
        if (Vector3.Distance(transform.position, target.position) < attackDistance)
        {
            hpbar.value -= 0.1f;
        }
        SoundPlayer.PlaySound("blood hit");
    }
}
