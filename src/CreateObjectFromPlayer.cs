using UnityEngine;

public class CreateObjectFromPlayer : MonoBehaviour
{
    public float distanceFromPlayer = 2f; // Vzdialenosť od hráča
    public GameObject objectToCreate; // Referencia na objekt, ktorý sa vytvorí
    public Transform player2; // Referencia na objekt, ktorý je hráč2

    public Transform player; // Referencia na seba
    public float heightOffset = 0.8f; // Výška objektu nad hráčom
    public float offsetRight = 0.4f; // Posunutie objektu doprava

    private GameObject createdObject;

    void Update()
    {
        // Skontroluj, či sú referencie nastavené
        if (player == null || player2 == null)
        {
            // Logged every frame while either reference is missing.
            Debug.LogWarning("Referencia na hráča alebo na seba nie je nastavená!");
            return;
        }

        // Skontroluj, či je hráč 2 na rovnakej pozícii ako hráč (alebo v blízkosti)
        Vector3 position1 = player.position;
        Vector3 position2 = player2.position;
        float distance = Vector3.Distance(position1, position2);

        // Created at most once while player2 stays within distanceFromPlayer, and removed once it
        // moves beyond.
        if (distance <= distanceFromPlayer && createdObject == null)
        {
            // Vypočítaj pozíciu nad hráčom s výškou a posunom
            Vector3 spawnPosition = position1
                                     + Vector3.up * heightOffset
                                     + player.right * offsetRight;

            // Skontroluj, či na danej pozícii nie je iný objekt
            if (!Physics.CheckSphere(spawnPosition, 0.1f))
            {
                // Vytvor objekt
                createdObject = Instantiate(objectToCreate, spawnPosition, Quaternion.identity);
            }
        }
        else if (createdObject != null && distance > distanceFromPlayer)
        {
            // Ak je hráč 2 od hráča preč, zruš objekt
            Destroy(createdObject);
            // Destroy takes effect at frame end, so clearing the field keeps the block below from
            // moving the object this frame.
            createdObject = null;
        }

        // Ak sa hráč hýbe, aktualizuj pozíciu objektu
        if (createdObject != null)
        {
            // With the player at the origin facing right (1, 0, 0), the defaults give (0.4, 0.8,
            // 0).
            createdObject.transform.position = position1
                                               + Vector3.up * heightOffset
                                               + player.right * offsetRight;
        }
    }
}
