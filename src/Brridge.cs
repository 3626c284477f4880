using UnityEngine;
using UnityEngine.SceneManagement;

public class Brridge : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Loads the target scene once, five seconds after this object starts; nothing cancels the
        // call.
        Invoke("loadScene", 5f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    // Variables ========
    public string targetScene; 
    // ==================


    void loadScene() {
        SceneManager.LoadScene(targetScene); 
    }
}
