/*
 * Shows and hides a help panel: a "Help" button next to this object shows the child "Panel", and
 * that panel's own "Exit" button hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPanel : MonoBehaviour {
    private GameObject PanelGo;  
    private Button Exit;
    private Button Help;

    private void Awake()
    {
        // The lookups run in Awake so that the button and panel references already exist when
        // Start adds the click listeners.
        FindChild();
    }
    private void FindChild()
    {
        PanelGo = transform.Find("Panel").gameObject;
        Exit = transform.Find("Panel/Exit").GetComponent<Button>();
        // "Help" is looked up under the parent, not under this object, so the button must be a
        // sibling of this object.
        Help = transform.parent.Find("Help").GetComponent<Button>();
    }
    // Use this for initialization
    void Start() {
        RegistButtonClickEvent();
    }

    private void RegistButtonClickEvent()
    {
        Help.onClick.AddListener(ShowPanel);
        Exit.onClick.AddListener(HidePanel);
    }
    private void ShowPanel()
    {
        PanelGo.SetActive(true);
    }
    private void HidePanel()
    {
        PanelGo.SetActive(false);
    }
    // Update is called once per frame
    void Update() {

    }
}
