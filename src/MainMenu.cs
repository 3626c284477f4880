using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Return loads targetScene.
        if (Input.GetKeyDown(KeyCode.Return)) {
            SceneManager.LoadScene(targetScene); 
        }
    }

    // Variable 
    public string targetScene;
}
