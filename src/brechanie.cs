using UnityEngine;

public class brechanie : MonoBehaviour
{
    public Transform object1;
    public Transform object2;
    public float distanceThreshold = 2f;
    /// <summary>
    /// Stays true while the objects remain within range, so the clip plays once per approach.
    /// </summary>
    private bool soundPlayed = false;
    public AudioSource src;
    public AudioClip soundEffect;

    void Update()
    {
        // Skontroluj, či sú oba objekty priradené
        if (object1 != null && object2 != null)
        {
            // Zistí vzdialenosť medzi objektami
            float distance = Vector3.Distance(object1.position, object2.position);

            // Ak sú objekty dostatočne blízko a zvuk ešte nebol prehratý
            if (distance <= distanceThreshold && !soundPlayed)
            {
                soundPlayed = true;
                src.clip = soundEffect;
                src.Play();
            }
            // Ak sú objekty ďalej od seba, zvuk sa môže prehrať znova
            else if (distance > distanceThreshold)
            {
                // Rearms once the objects separate past distanceThreshold, so the next approach
                // plays the clip again.
                soundPlayed = false;
            }
        }
    }
}
