using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends every edit of the name field straight to Attributes.PlayerNameSet, so each keystroke
/// updates the name.
/// </summary>
public class PN_InputFieldManager : MonoBehaviour
{
    InputField nameInputField;
    public GameObject _PlayerAndEnemyAttributes;
    void Awake()
    {
        // Needs a scene object named PlayerAndEnemyAttributes that has an Attributes component.
        _PlayerAndEnemyAttributes = GameObject.Find("PlayerAndEnemyAttributes");
        Attributes attributes = _PlayerAndEnemyAttributes.GetComponent<Attributes>();
        
        nameInputField = GetComponent<InputField>();
        nameInputField.onValueChanged.AddListener(attributes.PlayerNameSet);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
