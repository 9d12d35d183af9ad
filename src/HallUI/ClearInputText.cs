/*
 * Clears the text of an InputField on the parent object when this button is clicked, and hides the
 * button's Image every frame while that field is empty.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HallUI
{
    [RequireComponent(typeof(Button))]
public class ClearInputText : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        if (GetComponent<Button>() != null)
        {
            GetComponent<Button>().onClick.AddListener(Clear);
        }
        
    }

    void Clear()
    {
        if (transform.parent.GetComponent<InputField>() != null)
        {
            transform.parent.GetComponent<InputField>().text = "";
        }
       
    }

    void Update()
    {
        // Checked every frame; if the parent has no InputField the condition is false, so the
        // Image stays enabled.
        if (transform.parent.GetComponent<InputField>() != null && string.IsNullOrEmpty(transform.parent.GetComponent<InputField>().text))
        {
            GetComponent<Image>().enabled = false;
        }
        else
        {
            GetComponent<Image>().enabled = true;
        }
    }
}
}
