/*
 * Carries four lines of typed code from an input scene to the scene that runs them. It binds to
 * the first four InputFields under the object named Canvas, and on Return copies their displayed
 * text into inputCode1–4 and loads targetScene, where PulseManager1 and ProgramCanvas read those
 * strings by tag. It survives scene loads but removes itself once the active scene is neither
 * targetScene nor originScene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ProgramLevelManager : MonoBehaviour
{
    // Awake is called before Start
    public void Awake()
    {
        // Persists across scene loads; a second copy arriving in a later scene destroys itself so
        // only one keeps the typed code, and drops its tag at once so that lookups by tag find the
        // kept one before the end of the frame.
        DontDestroyOnLoad(this);
        if (FindObjectsOfType(GetType()).Length > 1) {
            Destroy(gameObject); 
            gameObject.tag = "Untagged";
        }

        Canvas = GameObject.Find("Canvas");
        // Needs at least four InputFields under Canvas, taken in hierarchy order.
        inputFieldList = Canvas.GetComponentsInChildren<InputField>(); 
        inputField1 = inputFieldList[0];
        inputField2 = inputFieldList[1];
        inputField3 = inputFieldList[2];
        inputField4 = inputFieldList[3];
        // Takes the second Text under each field and copies the field's text into it; the saved
        // code is later read from these Text objects, not from InputField.text.
        inputCodeText1 = inputField1.GetComponentsInChildren<Text>()[1];
        inputCodeText1.text = inputField1.text; 
        inputCodeText2 = inputField2.GetComponentsInChildren<Text>()[1];
        inputCodeText2.text = inputField2.text;
        inputCodeText3 = inputField3.GetComponentsInChildren<Text>()[1];
        inputCodeText3.text = inputField3.text;
        inputCodeText4 = inputField4.GetComponentsInChildren<Text>()[1];
        inputCodeText4.text = inputField4.text;
        ChildrenAssigned = true;
  
        return;
    }

    // Update is called once per frame
    void Update()
    {
        CheckScene(); 

        if (Input.GetKeyDown(KeyCode.Return)) {
            AssignChildren();
            inputCode1 = inputCodeText1.text;
            inputCode2 = inputCodeText2.text;
            inputCode3 = inputCodeText3.text;
            inputCode4 = inputCodeText4.text;

            // Cleared before loading so that a later return to a scene with input fields rebinds
            // to its new Canvas.
            ChildrenAssigned = false;

            SceneManager.LoadScene(targetScene); 
        }
    }

    // Assign Children method

    void AssignChildren() {
        // Rebinds only when the Canvas reference is gone (a destroyed Unity object compares as
        // null) and the flag is cleared; otherwise the current bindings stay.
        if (!Canvas && !ChildrenAssigned) {
            Canvas = GameObject.Find("Canvas");
            inputFieldList = Canvas.GetComponentsInChildren<InputField>();
            inputField1 = inputFieldList[0];
            inputField2 = inputFieldList[1];
            inputField3 = inputFieldList[2];
            inputField4 = inputFieldList[3];
            inputCodeText1 = inputField1.GetComponentsInChildren<Text>()[1];
            inputCodeText1.text = inputField1.text;
            inputCodeText2 = inputField2.GetComponentsInChildren<Text>()[1];
            inputCodeText2.text = inputField2.text;
            inputCodeText3 = inputField3.GetComponentsInChildren<Text>()[1];
            inputCodeText3.text = inputField3.text;
            inputCodeText4 = inputField4.GetComponentsInChildren<Text>()[1];
            inputCodeText4.text = inputField4.text;
            ChildrenAssigned = true; 
            return; 
        } else {
            return; 
        }
    }

    // Check Scene method
    void CheckScene() {
        // GetSceneByName finds only loaded scenes; an unloaded name gives an invalid scene that
        // never equals the active one, so in any other scene the manager removes itself.
        var target = SceneManager.GetSceneByName(targetScene);
        var origin = SceneManager.GetSceneByName(originScene);
        var current = SceneManager.GetActiveScene();
        if (target != current && origin != current) {
            Destroy(gameObject); 
        }
        return; 
    }

    //Variables
    public GameObject Canvas;

    private InputField[] inputFieldList;

    public bool ChildrenAssigned; 

    public Text inputCodeText1;
    public string inputCode1;
    public InputField inputField1;

    public Text inputCodeText2;
    public string inputCode2;
    public InputField inputField2;

    public Text inputCodeText3;
    public string inputCode3;
    public InputField inputField3;

    public Text inputCodeText4;
    public string inputCode4;
    public InputField inputField4;

    public string targetScene; 

    public string originScene; 

}
