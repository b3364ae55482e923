/*
 * Moves a bot across the ground: it walks forward and turns toward destinationVector until it is
 * within stayDistance. Unaimed, it picks random points in a square around its spawn. With isAimed,
 * it chases the target while the target is active and goes back to random points when it is not.
 * No movement happens while the rigidbody is kinematic.
 */
using UnityEngine;

public class Wandering : MonoBehaviour
{
    [SerializeField]
    private Vector3 startPosition;
    [SerializeField]
    public Vector3 destinationVector;
    [SerializeField]
    public float distance;
    public float speedMove = 1.5f;
    public float speedRotate = 1.0f;
    public float gravity = -10.0f;
    public float wanderingRadius = 20.0f;
    public float stayDistance = 0.5f;
    public bool isAimed;
    public Transform target;
    private bool chasing;

    void Awake()
    {
        startPosition = transform.position;
        if (target == null)
        {
            // With no target assigned, the first ShootController found in the scene becomes the
            // target.
            ShootController player = FindObjectOfType<ShootController>();
            if (player != null)
            {
                target = player.transform;
            }
        }
    }

    void Start()
    {
        destinationVector = GetNewDestination();
    }


    void Update()
    {
        if (isAimed)
        {
            // When the target is inactive, a new point is picked once on leaving the chase, and
            // again each time the bot arrives.
            if (target.gameObject.activeInHierarchy)
            {
                destinationVector = target.position;
                chasing = true;
            }
            else if (chasing || distance <= stayDistance){
                chasing = false;
                destinationVector = GetNewDestination();        
            }
        }
        destinationVector.y = transform.position.y;
        Vector3 d = destinationVector - transform.position;
        d.y = 0;
        distance = d.magnitude;
        // Moves along the bot's current facing rather than straight at the goal, so the path
        // curves while the rotation catches up.
        if (distance > stayDistance && !rigidbody.isKinematic)
        {
            transform.Translate(Vector3.forward * speedMove * Time.deltaTime, Space.Self);
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(d), speedRotate * Time.deltaTime);
        }
        else if(!isAimed)
        {
            destinationVector = GetNewDestination();     
        }
    }

    Vector3 GetNewDestination()
    {
        // Each axis is uniform within the radius of the start point. With radius 20 and
        // Random.value 0.25, x becomes start.x - 10.
        Vector3 v = new Vector3(startPosition.x + Random.value * 2 * wanderingRadius - wanderingRadius, transform.position.y, startPosition.z + Random.value * 2 * wanderingRadius - wanderingRadius);
        return v;
    }
}
