/*
 * Runs one enemy's life cycle. Each frame it switches the animator, Wandering and AttackClause
 * components on or off by distance to the main camera. GetDamage counts hits down, and GetKilled
 * hands the body to RagdollController.DoDie. A hit from anything on the "Vehicle" layer kills the
 * bot at once and plays a sound.
 */
using UnityEngine;

public class BotController : MonoBehaviour
{
    [SerializeField]
    public RagdollController ragdoll;
    [SerializeField]
    public Animator animator;
    [SerializeField]
    public Wandering wandering;
    [SerializeField]
    public AttackClause attackClause;

    public Transform VATSCamera;
    /// <summary>
    /// Stays zero until Start copies the main camera's far clip plane into it, so by default the AI
    /// runs whenever the camera could draw the bot.
    /// </summary>
    float activeDistance;
    public float hitPoints = 10f;
    public bool isAlive = true;

    void Start()
    {
        if (ragdoll == null)
        {
            ragdoll = GetComponent<RagdollController>();
        }

        if (animator == null)
        {
            animator = GetComponent<Animator>();
        }

        if (wandering == null)
        {
            wandering = GetComponent<Wandering>();
        }

        if (attackClause == null)
        {
            attackClause = GetComponent<AttackClause>();
        }

        if (activeDistance == 0)
        {
            activeDistance = Camera.main.farClipPlane;
        }
    }


    void Update()
    {
        // Enable AI if player is close
        SetEnabled(Vector3.Distance(transform.position,Camera.main.transform.position) < activeDistance);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Vehicle"))
        {
            GetKilled();
            SoundPlayer.PlaySound("Zombie");
        }
    }

    /// <summary>
    /// Each call removes one point while the bot is alive. With hitPoints 10, the tenth call
    /// reaches 0 and kills it, and later calls on a dead bot do nothing.
    /// </summary>
    public void GetDamage()
    {
        if (isAlive)
        {
            if (hitPoints > 0)
            {
                hitPoints--;
            }
            if (hitPoints <= 0)
            {
                GetKilled();
            }
        }
    }

    public void GetKilled()
    {
        // Fetches the ragdoll here too, because a kill can arrive before Start has run.
        if (ragdoll == null)
        {
            ragdoll = GetComponent<RagdollController>();
        }
        ragdoll.DoDie();
        isAlive = false;
    }

    public void SetEnabled(bool val)
    {
        animator.enabled = val;
        wandering.enabled = val;
        attackClause.enabled = val;
    }
}
