using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NPC_Policeman : MonoBehaviour
{
    public Transform player;
    
    public float radius = 5f; // Radius for random movement
    public float moveSpeed = 3f; // Speed of the NPC
    public float chaseRange = 10f; // Radius to chase the player
    private Vector2 randomDestination;
    private Animator animator;
    /// <summary>
    /// Set only by StopMovementForTwoSeconds. While it is true the NPC holds still, but the object2
    /// check below still runs.
    /// </summary>
    private bool isStopped = false;

    public Transform object2; // Additional reference
    public float distanceThreshold = 1f; // Distance threshold for additional check

    void Start()
    {
        SetRandomDestination();
        animator = GetComponent<Animator>();

        if (player == null)
        {
            Debug.LogError("Player reference is not set. Assign the player GameObject in the Inspector.");
        }
    }

    void Update()
    {
        if (!isStopped)
        {
            // Chases while the player is within chaseRange (10 by default), otherwise wanders. The
            // choice is made again every frame.
            if (player != null && Vector2.Distance(transform.position, player.transform.position) <= chaseRange)
            {
                MoveTowardsPlayer();
            }
            else
            {
                MoveRandomly();
            }
        }

        // Additional check for distance to object2
        if (player != null && object2 != null)
        {
            if (Vector3.Distance(player.position, object2.position) <= distanceThreshold)
            {
                SceneManager.LoadScene("LOSE");
            }
        }
    }

    void MoveTowardsPlayer()
    {
        // Calculate direction for the animator
        Vector2 direction = (player.transform.position - transform.position).normalized;

        // Move the NPC toward the player
        transform.position = Vector2.MoveTowards(transform.position, player.transform.position, moveSpeed * Time.deltaTime);

        // Update animator
        if (animator != null)
        {
            animator.SetFloat("Horizontal", direction.x);
            animator.SetFloat("Vertical", direction.y);
            animator.SetFloat("Speed", moveSpeed);
        }
    }

    void MoveRandomly()
    {
        // Check distance to the destination
        if (Vector2.Distance(transform.position, randomDestination) <= 1f) // Arrived at random destination
        {
            SetRandomDestination();
        }

        // Move NPC towards the random destination
        transform.position = Vector2.MoveTowards(transform.position, randomDestination, moveSpeed * Time.deltaTime);

        // Update animator
        if (animator != null)
        {
            Vector2 direction = (randomDestination - (Vector2)transform.position).normalized;
            animator.SetFloat("Horizontal", direction.x);
            animator.SetFloat("Vertical", direction.y);
            animator.SetFloat("Speed", moveSpeed);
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

    private void OnTriggerEnter2D(Collider2D collision)
    {
        

        if (collision.gameObject.CompareTag("Triangle"))
        { //found triangle
            // Each Triangle contact restarts the two seconds; the earlier wait is dropped.
            StopAllCoroutines();
            StartCoroutine(StopMovementForTwoSeconds());
        }
        if (collision.gameObject.CompareTag("Player"))
        {
            SceneManager.LoadScene("LOST");
        }
    }
    IEnumerator StopMovementForTwoSeconds()
    {
        // Set movement to stopped
        isStopped = true;

        // Wait for 2 seconds
        yield return new WaitForSeconds(2f);


        isStopped = false; // Allow movement again
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Hitting a 3_layer object picks a new wander target, which the chase branch does not use.
        if (collision.gameObject.CompareTag("3_layer"))
        {
            SetRandomDestination();
        }
    }
}
