using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class EnterHouse : MonoBehaviour
{
  public string doorTag;
  public string sceneToLoad;

  void Start()
  {
    // The tag overrides inspector values, so a door's tag must equal its target scene name.
    doorTag = gameObject.tag;
    sceneToLoad = doorTag;
  }

  void Update()
  {
    if (Input.GetKeyDown(KeyCode.E))
    {
      EnterBuilding();
    }
  }

  void EnterBuilding()
  {
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    if (player != null)
    {
      Debug.Log("CLASS 'EnteringBuilding': PRESSING 'E': EnterBuilding::");
      // Saved before loading, while the active scene is still the one being left.
      GameManager.SavePlayerPosition(SceneManager.GetActiveScene().name, player.transform.position);
      SceneManager.LoadScene(sceneToLoad); 
    }
  }
}
