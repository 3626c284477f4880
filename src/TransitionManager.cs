using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Y loads targetScene.
        if (Input.GetKeyDown(KeyCode.Y)) {
            SceneManager.LoadScene(targetScene);
        }
    }

    // Variables =========
    public string targetScene; 
    // ===================
}
