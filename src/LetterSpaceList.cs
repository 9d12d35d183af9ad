/*
 * Mirrors an InputField's text one character per Text child under "Texts", so each letter sits in
 * its own slot; Awake collects the slots in child order and Update refreshes them every second
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LetterSpaceList : MonoBehaviour
{
    List<Text> texts;

    void Awake ()
    {
        texts = new List<Text>();
        Transform parent = transform.Find("Texts");
        for (int i =0;i< parent.childCount;i++)
        {
            if(parent.GetChild(i).GetComponent<Text>() != null)
            {
                texts.Add(parent.GetChild(i).GetComponent<Text>());
            }
        }
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (this.GetComponent<InputField>()!= null && Time.frameCount % 2 == 0)
        {
            ShowText();
        }
	}

    void ShowText()
    {
        InputField input = this.GetComponent<InputField>();

        if (input.text == string.Empty)
        {
            for (int i = 0; i < texts.Count; i++)
            {
                texts[i].text = string.Empty;
            }

            return;
        }

        // Precondition: the text must not be longer than texts.Count, or indexing throws; unused
        // trailing slots are blanked by the next loop.
        for (int i = 0; i < input.text.Length; i++)
        {
            texts[i].text = input.text[i].ToString();
        }

        for (int i = input.text.Length; i < texts.Count; i++)
        {
            texts[i].text = string.Empty;
        }
    }
}
