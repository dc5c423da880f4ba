using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the menu actions and fills the credits text from a text asset.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public TextAsset txtCreditos;
    public Text creditos;
    // Start is called before the first frame update
    void Start()
    {
        creditos.text = txtCreditos.ToString();

    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void ChangeScene(string sceneName)
    {
        // Loads by scene name, so it must match a scene in the build list.
        Application.LoadLevel(sceneName);
    }
    public void exitGame()
    {
        Application.Quit();
    }
}
