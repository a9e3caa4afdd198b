/*
 * Item is serializable inventory data; InventarManager is a persistent singleton list that stacks
 * items by id and answers whether an id is held.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class Item
{
    public string itemName;
    public int id;
    public int quantity; 
}
public class InventarManager : MonoBehaviour
{
    public static InventarManager instance;
    public List<Item> items = new List<Item>();

    void Awake()
    {
        // Ensure InventoryManager is a singleton
        if (instance == null) 
        {
            instance = this;
            DontDestroyOnLoad(gameObject); // Persist across scenes
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void AddItem(Item itemToAdd)
    {
        // Check if item already exists in inventory
        Item existingItem = items.Find(item => item.id == itemToAdd.id);
        if (existingItem != null)
        {
            // Holding quantity 2 and adding 3 gives 5; the passed object is not stored.
            existingItem.quantity += itemToAdd.quantity; // Stack quantity
        }
        else
        {
            // The given instance itself is stored, so later stacks change that same object's
            // quantity.
            items.Add(itemToAdd); // Add new item
        }
    }
    public bool HasItem(int id)
    {
        return items.Exists(item => item.id == id);
    }
}
