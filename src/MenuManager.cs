using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// These scene names must match scenes added to the build settings, or loading fails at
    /// runtime.
    /// </summary>
    public void LoadPlayScene()
    {
        SceneManager.LoadScene("PlayScene");
    }

    public void CloseGame()
    {
        // Quit has no effect in the editor.
        Application.Quit();
    }

    public void InstructionsPage()
    {
        SceneManager.LoadScene("Instructions");
    }
}
