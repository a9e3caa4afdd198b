/*
 * Tracks whether a Player-tagged collider is inside this trigger; while it is, pressing E stores
 * the current scene name and player position in GameManager, then loads sceneToLoad.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class DoorEntry : MonoBehaviour
{
    public string sceneToLoad;
    private bool isPlayerNear = false;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        { 
            isPlayerNear = true;
            Debug.Log("Player is near the door. Press 'E' to enter.");
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Leaving the trigger resets the flag, so E only works while the player stands inside.
            isPlayerNear = false;
        }
    }
    void Update()
    {
        if(isPlayerNear && Input.GetKeyDown(KeyCode.E))
        {
            EnterBuilding();
        }

    }
    void EnterBuilding()
    {
        if (isPlayerNear)
        {
            // Uloženie aktuálnej scény a pozície hráča
            string currentScene = SceneManager.GetActiveScene().name;
            Vector2 playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
            // Stored under the scene being left, so player_movement can read it back with
            // GetLastPlayerPosition when this scene loads again.
            GameManager.SavePlayerPosition(currentScene, playerPosition);

            Debug.Log("Entering the building...");
            // The save must come first, since loading replaces the scene.
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
