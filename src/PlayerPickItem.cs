/*
 * On 3D trigger contact with a PickableItem-tagged object, adds that object's PickupItem item to
 * the inventory and destroys the object, without recording its id in GameStateManager.
 */
using UnityEngine;

public class PlayerPickItem : MonoBehaviour
{
   
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PickableItem"))
        {
            Item item = other.gameObject.GetComponent<PickupItem>().item;
            if (item != null)
            {
                InventarManager.instance.AddItem(item);
                Destroy(other.gameObject); // Destroy the item after it is picked up
            }
        }
    }
}
