using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    /// <summary>
    /// Static, so the positions outlive any GameManager instance. There is one entry per scene
    /// name, and the latest save wins.
    /// </summary>
    private static Dictionary<string, Vector2> scenePositions = new Dictionary<string, Vector2>();
    public static string currentScene = "";
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject); // Aby GameManager neboli zničené pri prepínaní scén
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Metóda na uloženie pozície hráča pre danú scénu
    public static void SavePlayerPosition(string sceneName, Vector2 position)
    {
        if (scenePositions.ContainsKey(sceneName))
        {
            scenePositions[sceneName] = position;
        }
        else
        {
            scenePositions.Add(sceneName, position);
        }
    }

    // Metóda na načítanie poslednej pozície hráča pre danú scénu
    public static Vector2 GetLastPlayerPosition(string sceneName)
    {
        if (scenePositions.TryGetValue(sceneName, out Vector2 position))
        {
            return position;
        }
        // Vector2.zero also means nothing was saved, so player_movement never restores a stored
        // position that sits exactly at the origin.
        return Vector2.zero;
    }
}
