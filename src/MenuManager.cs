/*
 * Button handlers that each load one scene by name, plus one that quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    


    public void StartGame()
    {
        SceneManager.LoadScene("Main_scene");
    }
    public void Uvod()
    {
        SceneManager.LoadScene("uvodneSlova");
    }
    public void Menu()
    {
        SceneManager.LoadScene("Menu");
    }
    public void OpenControls()
    {
        SceneManager.LoadScene("controls");

    }
    public void QuitGame()
    {
        Debug.Log("Koniec");
        // Application.Quit has no effect in the editor, so there only the log shows the call.
        Application.Quit();
    }
}
