/*
 * At Start the pickup removes itself if GameStateManager has its id, so collected items stay gone
 * after a scene reloads. On Player contact it records the id, adds the item to the inventory,
 * queues a message and destroys itself.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PickupItem : MonoBehaviour
{
    public Item item;

    private void Start()
    {
        // Check if the item has already been picked up
        if (GameStateManager.instance.IsItemPickedUp(item.id))
        {
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            GameStateManager.instance.MarkItemAsPickedUp(item.id);
            InventarManager.instance.AddItem(item);
            MessageManager.instance.ShowMessage("Picked up: " + item.itemName, 2.5f);
            UpdateQuestStatus();
            Destroy(gameObject);
        }
    }
    private void UpdateQuestStatus()
    {
        
        // Id 3 adds a five second quest message, queued after the pickup message, not over it.
        if (item.id == 3)
        {
            MessageManager.instance.ShowMessage("Quest has been updated: You have received incriminating evidence, return to the quest giver", 5);
        }
    }
}
