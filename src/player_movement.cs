using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player_movement : MonoBehaviour
{
    public float moveSpeed = 5f; // Speed of the character

    public float spawnDistance2 = 2f;
    public GameObject objectPrefab;
    public float cooldownTime = 1.5f;
    public AudioSource src;
    public AudioClip soundEffect;

    private float cooldownTimer = 0f;

    public float sprintFillRate = 0.5f; // Rýchlosť napĺňania (za sekundu)
    public float sprintDrainRate = 0.5f; // Rýchlosť vyprázdňovania (za sekundu)
    public float minSprintFillAmount = 0.2f; // Minimálna hodnota progress baru na aktiváciu sprintu
    private float sprintFillAmount = 1f; // Aktuálna hodnota progress baru

    public Image progressBar;
    public Image sprintBar;
    private bool isSprinting = false;

    private Rigidbody2D rb;
    private Animator animator;
    private Vector2 movement;
    private TileFinder tileFinder; // Reference to the TileFinder
    private bool isMoving; // Track if the character is moving
    private bool isCollidingWithMajor = false; // Track if the character is colliding with the big cube

    void Start()
    {
        tileFinder = FindObjectOfType<TileFinder>(); // Get the TileFinder instance
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        // Starts full, so the bolt is locked and the cooldown bar is empty for the first
        // cooldownTime seconds, 1.5 s by default.
        cooldownTimer = cooldownTime;
        

        Vector2 lastPosition = GameManager.GetLastPlayerPosition(SceneManager.GetActiveScene().name);
        // Zero means no position was saved for this scene.
        if (lastPosition != Vector2.zero)
        {
            transform.position = lastPosition;
            Debug.Log("RESTORED PREVIOUS POSITION");
        }
    }

    void Update()
    {
        // Capture player input
        movement.x = Input.GetAxisRaw("Horizontal");
        movement.y = Input.GetAxisRaw("Vertical");

        // Update animator parameters
        animator.SetFloat("Horizontal", movement.x);
        animator.SetFloat("Vertical", movement.y);
        // Raw axes give 1 for a single key and 2 for a diagonal.
        animator.SetFloat("Speed", movement.sqrMagnitude);

        // Check if the player is moving
        isMoving = movement.x != 0 || movement.y != 0;

        // Check if the current position has changed
        if (isMoving)
        {
            tileFinder.CheckCurrentTile(transform.position); // Check the current tile type
        }












        //progress bar
        UpdateProgressBar();
        UpdateSprintBar();



        // Firing restarts the cooldown. The timer is decremented below, after these checks, so it
        // can dip slightly under zero.
        if (Input.GetKeyDown(KeyCode.Space) && cooldownTimer <= 0)
        {
            src.clip = soundEffect;
            src.Play();



            CreateObjectInDirection();




            cooldownTimer = cooldownTime;
        }
        
        // Sprint starts only with a full bar and an elapsed cooldown, and lasts until LeftShift is
        // released or the bar runs empty.
        if (Input.GetKeyDown(KeyCode.LeftShift) && sprintFillAmount >= minSprintFillAmount && sprintFillAmount >=1f && cooldownTimer <= 0)
        {
            isSprinting = true;
        }
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            isSprinting = false;
        }
        if (cooldownTimer > 0)
        {
            cooldownTimer -= Time.deltaTime;
        }
        
    }


    void FixedUpdate()
    {
        // Move the character
        if (isSprinting)
        {
            // Sprinting doubles the speed: 5 × 2 = 10 units per second at the defaults.
            rb.MovePosition(rb.position + movement * moveSpeed * 2f * Time.fixedDeltaTime);
        }
        else
        {
            rb.MovePosition(rb.position + movement * moveSpeed * Time.fixedDeltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Log the tag of the collided object
        Debug.Log("Player collided with " + other.tag);
        if (other.CompareTag("Entry"))
        {
            Debug.Log("Player is near the door. Press 'E' to enter.");
        }
    }

    void CreateObjectInDirection()
    {
        Vector2 shootDirection;

        if (movement.sqrMagnitude > 0)
        {
            // Player is moving; shoot in the movement direction
            shootDirection = new Vector2(animator.GetFloat("Horizontal"), animator.GetFloat("Vertical")).normalized;
        }
        else
        {
            // Player is idle; shoot downward
            shootDirection = Vector2.down;
        }

        // Calculate the spawn position
        Vector2 spawnPosition = rb.position + shootDirection * spawnDistance2;

        // Adjust spawn position based on movement direction to prevent spawning behind the player
        if (Mathf.Abs(shootDirection.x) > Mathf.Abs(shootDirection.y)) // Moving horizontally
        {
            spawnPosition.y += 0.25f; // Slightly upwards to avoid spawning below the player
        }
        else if (shootDirection.y < 0) // Idle or moving downward
        {
            spawnPosition.y += 0.3f; // Spawn slightly upward to appear in front
            spawnPosition.x -= 0.15f; // Offset to ensure it stays visible in idle state
        }

        // Instantiate the projectile at the calculated spawn position
        GameObject newObject = Instantiate(objectPrefab, spawnPosition, Quaternion.identity);

        // Set the rotation to match the shooting direction
        float angle = Mathf.Atan2(shootDirection.y, shootDirection.x) * Mathf.Rad2Deg;
        newObject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        newObject.transform.Rotate(0f, 0f, 90f);

        // Destroy the object after a short time
        Destroy(newObject, 0.05f); // Adjust the duration as needed

        
    }

    void UpdateProgressBar()
    {

        // Vypočítanie napĺňania (0 pri spustení, 1 po dosiahnutí cooldownTime)
        float fillAmount = Mathf.Clamp01(1f - (cooldownTimer / cooldownTime));

        // Nastavenie fillAmount obrázka
        progressBar.fillAmount = fillAmount;
    }

    void UpdateSprintBar()
    {

        // At the defaults a full bar drains in 2 s of sprinting and refills from empty in 2 s.
        if (isSprinting)
        {
            // Vyprázdňovanie pri sprintovaní
            sprintFillAmount -= sprintDrainRate * Time.deltaTime;
            sprintFillAmount = Mathf.Clamp01(sprintFillAmount); // Obmedzenie hodnoty
            if (sprintFillAmount <= 0f) isSprinting = false; // Prázdny bar ukončí sprint
        }
        else
        {
            // Napĺňanie, keď hráč nešprintuje
            sprintFillAmount += sprintFillRate * Time.deltaTime;
            sprintFillAmount = Mathf.Clamp01(sprintFillAmount); // Obmedzenie hodnoty
        }

        // Nastavenie fillAmount obrázka
        sprintBar.fillAmount = sprintFillAmount;
    }

}
