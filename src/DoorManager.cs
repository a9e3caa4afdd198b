/*
 * Keeps one instance alive across scene loads that stores the last exit door id and looks up door
 * mappings set in the inspector. Each lookup scans the array in order and returns the first match,
 * so any later duplicate entry is never reached.
 */
using UnityEngine;

public class DoorManager : MonoBehaviour
{
  public static DoorManager instance;
  void Awake()
  {
    if (instance == null)
    {
      instance = this;
      DontDestroyOnLoad(gameObject);
    }
    else
    {
      // A later copy, such as one from reloading this object's scene, destroys itself so the first
      // instance keeps its state.
      Destroy(gameObject);
    }
  }

  [SerializeField]
  private DoorSpawnMapping[] mappings;
  private string lastExitDoorId;

  public void SetLastExitDoor(string doorId)
  {
    lastExitDoorId = doorId;
  }

  public string GetLastExitDoor()
  {
    return lastExitDoorId;
  }

  public Vector3 GetSpawnPosition(string doorId, string sceneName)
  {
    foreach (DoorSpawnMapping mapping in mappings)
    {
      if (mapping.doorId == doorId && mapping.sceneName == sceneName)
      {
        return mapping.spawnPosition;
      }
    }
    // With no match the result is the world origin, which callers cannot tell apart from a mapping
    // placed there.
    return new Vector3(0, 0, 0);
  }

  public DoorSpawnMapping GetMappingForDoor(string doorId)
  {
    foreach (DoorSpawnMapping mapping in mappings)
    {
      if (mapping.doorId == doorId)
      {
        return mapping;
      }
    }
    // Callers must handle null when no mapping has this id.
    return null;
  }

  public string GetSceneNameByDoorId(string doorId)
  {
    foreach (DoorSpawnMapping mapping in mappings)
    {
      if (mapping.doorId == doorId)
      {
        return mapping.sceneName;
      }
    }
    return null;
  }
}

[System.Serializable]
public class DoorSpawnMapping
{
  public string doorId;
  public string sceneName;
  public Vector3 spawnPosition;
}
