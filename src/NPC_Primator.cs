using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class NPC_Primator : MonoBehaviour
{
    public GameObject player;

    public float radius = 20f; // Radius for movement
    public float moveSpeed = 5f; // Speed of the NPC
    private Vector2 randomDestination;
    private Animator animator;
    /// <summary>
    /// Only StopMovementForTwoSeconds clears this; while it is false, the NPC moves toward the
    /// player.
    /// </summary>
    private bool isMovingRandomly = true; // Flag to track random movement

    void Start()
    {
        SetRandomDestination(); // Set the initial random destination
        animator = GetComponent<Animator>(); // Get the animator component

        if (player == null)
        {
            Debug.LogError("Player reference is not set. Assign the player GameObject in the Inspector.");
        }
    }

    void Update()
    {
        if (isMovingRandomly)
        {
            MoveRandomly(); // Call random movement if flag is true
        }
        else
        {
            MoveTowardsPlayer(); // Otherwise move towards the player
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

    IEnumerator StopMovementForTwoSeconds()
    {
        // Set movement to stopped
        isMovingRandomly = false;

        // Wait for 2 seconds
        yield return new WaitForSeconds(2f);


        isMovingRandomly = true; // Allow movement again
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.gameObject.CompareTag("Triangle"))
        {
            SceneManager.LoadScene("WON");
            StartCoroutine(StopMovementForTwoSeconds());
        }
        
    }
}
