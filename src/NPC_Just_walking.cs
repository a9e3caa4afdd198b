using UnityEngine;

public class NPC_Just_walking : MonoBehaviour
{
    public float radius = 20f; // Radius for movement
    public float moveSpeed = 5f; // Speed of the NPC
    public float minMoveDuration = 3f; // Minimum time the NPC moves before pausing
    public float maxMoveDuration = 5f; // Maximum time the NPC moves before pausing
    public float minPauseDuration = 0.5f; // Minimum pause time
    public float maxPauseDuration = 2f; // Maximum pause time
    private Vector2 randomDestination;
    private Animator animator;
    /// <summary>
    /// Starts false with pauseTimer at 0, so the first Update ends the pause at once and picks a
    /// fresh destination and moveTimer, replacing those set in Start.
    /// </summary>
    private bool isMoving = false;
    private float moveTimer;
    private float pauseTimer;

    void Start()
    {
        SetRandomDestination();
        animator = GetComponent<Animator>();
        moveTimer = Random.Range(minMoveDuration, maxMoveDuration);
    }

    void Update()
    {
        if (isMoving)
        {
            // Check distance to the destination
            if (Vector2.Distance(transform.position, randomDestination) <= 1f) // Arrived at random destination
            {
                isMoving = false;
                pauseTimer = Random.Range(minPauseDuration, maxPauseDuration);
                if (animator != null)
                {
                    animator.SetFloat("Speed", 0); // Stop running animation
                }
            }

            // Move NPC towards the random destination
            transform.position = Vector2.MoveTowards(transform.position, randomDestination, moveSpeed * Time.deltaTime);

            // Update animator
            if (animator != null)
            {
                Vector2 direction = (randomDestination - (Vector2)transform.position).normalized;
                animator.SetFloat("Horizontal", direction.x);
                animator.SetFloat("Vertical", direction.y);
            }

            moveTimer -= Time.deltaTime;
            // At the defaults the NPC walks for 3–5 s, then pauses for 0.5–2 s.
            if (moveTimer <= 0f)
            {
                isMoving = false;
                pauseTimer = Random.Range(minPauseDuration, maxPauseDuration);
                if (animator != null)
                {
                    animator.SetFloat("Speed", 0); // Stop running animation
                }
            }
        }
        else
        {
            // Pause NPC movement
            pauseTimer -= Time.deltaTime;
            if (pauseTimer <= 0f)
            {
                isMoving = true;
                SetRandomDestination();
                moveTimer = Random.Range(minMoveDuration, maxMoveDuration);
                if (animator != null)
                {
                    animator.SetFloat("Speed", moveSpeed);
                }
            }
        }
    }

    void SetRandomDestination()
    {
        // Generate a random point in a circle with the given radius
        float randomAngle = Random.Range(0f, 2f * Mathf.PI);
        float x = Mathf.Cos(randomAngle) * radius;
        float y = Mathf.Sin(randomAngle) * radius;

        // Set the new random destination relative to the NPC's current position
        randomDestination = new Vector2(transform.position.x + x, transform.position.y + y);
    }
}
