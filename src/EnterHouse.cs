/*
 * While the player is inside this door's 2D trigger, pressing E saves their position under the
 * current scene's name and loads a scene named after this door's tag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class EnterHouse : MonoBehaviour
{
  public string doorTag;
  public string sceneToLoad;
  private bool isPlayerNear = false; // Set while the player touches this door's trigger

  void Start()
  {
    doorTag = gameObject.tag;
    // Both fields are overwritten here, so any inspector value is replaced and the target scene is
    // always the object's tag.
    sceneToLoad = doorTag;
  }

  void Update()
  {
    if (isPlayerNear && Input.GetKeyDown(KeyCode.E))
    {
      EnterBuilding();
    }
  }

  void OnTriggerEnter2D(Collider2D collision)
  {
    if (collision.CompareTag("Player")) isPlayerNear = true;
  }

  void OnTriggerExit2D(Collider2D collision)
  {
    if (collision.CompareTag("Player")) isPlayerNear = false;
  }

  void EnterBuilding()
  {
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    // Without a Player-tagged object, pressing E does nothing.
    if (player != null)
    {
      Debug.Log("CLASS 'EnteringBuilding': PRESSING 'E': EnterBuilding::");
      GameManager.SavePlayerPosition(SceneManager.GetActiveScene().name, player.transform.position);
      SceneManager.LoadScene(sceneToLoad); 
    }
  }
}
