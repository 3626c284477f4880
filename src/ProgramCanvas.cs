/*
 * On start, fills four input fields from the code strings kept by the persistent object tagged
 * ProgramLevelManager, so text typed before a scene change appears again.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgramCanvas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Finds the first object with the tag; a duplicate manager drops its tag in Awake, so this
        // finds the kept one.
        programLevelManager = GameObject.FindGameObjectWithTag("ProgramLevelManager");
        inputField1.text = programLevelManager.GetComponent<ProgramLevelManager>().inputCode1;
        inputField2.text = programLevelManager.GetComponent<ProgramLevelManager>().inputCode2;
        inputField3.text = programLevelManager.GetComponent<ProgramLevelManager>().inputCode3;
        inputField4.text = programLevelManager.GetComponent<ProgramLevelManager>().inputCode4;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Variables 
    public GameObject programLevelManager;

    public InputField inputField1;

    public InputField inputField2;

    public InputField inputField3;

    public InputField inputField4;
}
