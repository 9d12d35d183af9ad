/*
 * Hides its own object at start when no logo sprite is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSwitch : MonoBehaviour 
{
    public GameObject logoSprite;

    void Start()
    {
        if (logoSprite != null)
            return;
        gameObject.SetActive(false);
    }
}
