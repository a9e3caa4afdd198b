/*
 * Logs both object names on each physics update while a 2D collision with this object persists.
 */
using UnityEngine;

public class CollisionLogger : MonoBehaviour
{
    void OnCollisionStay2D(Collision2D collision)
    {
        Debug.Log(gameObject.name + " collided with " + collision.gameObject.name);
    }
}
