using UnityEngine;

public class CreateAndDestroyObject : MonoBehaviour
{
    public GameObject objectPrefab;
    public Transform spawningPoint; // A point in space where the object will appear
    public float displayTime = 0.5f; // Time to display the object before destroying it

    private void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.P))
        {
            


            CreateObject();

            Debug.Log("blesk");
        }
    }

    private void CreateObject()
    {
        GameObject newObject = Instantiate(objectPrefab, spawningPoint.position, Quaternion.identity);
        newObject.transform.Rotate(Vector3.forward, 90f);
        // Reading material gives this instance its own material copy, so the color change leaves
        // the prefab's shared material untouched.
        newObject.GetComponent<Renderer>().material.color = Color.white;
        // Set the color of the new object to a specific color

        Destroy(newObject, displayTime);
        Destroy(newObject.GetComponent<Renderer>().material, displayTime); // Vlastná kópia materiálu zanikne s objektom
    }
    
}
