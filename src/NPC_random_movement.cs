using UnityEngine;

/// <summary>
/// Carries no behaviour; both Unity callbacks have empty bodies.
/// </summary>
public class NPC_random_movement : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
