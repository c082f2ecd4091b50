// Stand-in for Unity's UI InputField: setting text raises onValueChanged with the new text.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class InputField : MonoBehaviour
{
    string value = "";

    public UnityEvent<string> onValueChanged = new UnityEvent<string>();

    public string text
    {
        get { return value; }
        set
        {
            this.value = value;
            onValueChanged.Invoke(value);
        }
    }
}
