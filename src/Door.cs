using UnityEngine;
using UnityEngine.SceneManagement;

public class Door : MonoBehaviour
{
    public string doorId;     // Unique ID for the door
    private AudioSource audioSource; // Audio source component

    void Start()
    {
        // Get the AudioSource attached to the door
        audioSource = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // Save the door ID to DoorManager
            DoorManager.instance.SetLastExitDoor(doorId);

            // Play the door open sound
            AudioManager.instance.Play("DoorOpen");

            // AudioManager survives scene loads, so the door sound keeps playing after LoadScene.
            string sceneName = DoorManager.instance.GetSceneNameByDoorId(doorId);

            // A null or empty mapping logs an error and leaves the player in this scene.
            if (!string.IsNullOrEmpty(sceneName))
            {
                SceneManager.LoadScene(sceneName);
            }
            else
            {
                Debug.LogError("No scene mapping found for door ID: " + doorId);
            }
        }
    }
}
