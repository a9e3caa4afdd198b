using System.Collections.Generic;
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
    public static GameStateManager instance;

    /// <summary>
    /// Survives scene loads with this object; PickupItem.Start checks it to remove items already
    /// collected.
    /// </summary>
    private HashSet<int> pickedUpItemIDs = new HashSet<int>();

    void Awake()
    {
        // Zabezpečí, že GameStateManager bude singleton
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject); // Udrží existenciu naprieč scénami
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }

    // Skontroluje, či je predmet s daným ID už zodvihnutý
    public bool IsItemPickedUp(int itemId)
    {
        return pickedUpItemIDs.Contains(itemId);
    }

    // Nastaví predmet s daným ID ako zodvihnutý
    public void MarkItemAsPickedUp(int itemId)
    {
        // Adding an ID that is already present leaves the set unchanged.
        pickedUpItemIDs.Add(itemId);
    }
}
