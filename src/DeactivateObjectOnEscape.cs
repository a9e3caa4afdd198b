/*
 * Applies isTurnedOn to the target at Start, then each Tab press flips the flag and the target's
 * active state, warning when no target is assigned.
 */
using UnityEngine;

public class DeactivateObjectOnEscape : MonoBehaviour
{
    public GameObject objectToDeactivate;
    public bool isTurnedOn;
    void Start()
    {
        objectToDeactivate.SetActive(isTurnedOn);
    }


    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            if (objectToDeactivate != null)
            {
                // Flipping the stored flag, not reading activeSelf, keeps the next press relative
                // to this component's own state.
                isTurnedOn = !isTurnedOn;
                objectToDeactivate.SetActive(isTurnedOn);
            }
            else
            {
                Debug.LogWarning("Object to deactivate is not assigned!");
            }
        }
    }
}
