// Stands in for the Unity engine: the UI text and input field; their text is never null.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }

    // Setting the text also sets the Text that the field shows, as typing does.
    public class InputField : Component
    {
        string value = "";
        public Text textComponent;

        public string text
        {
            get => value;
            set
            {
                this.value = value ?? "";
                if (textComponent) textComponent.text = this.value;
            }
        }
    }
}
