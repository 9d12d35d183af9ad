using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// This script cycles the trailing dots of the auto-login text display.
/// </summary>
[RequireComponent (typeof(Text))]
public class AutoLoginTextRefresh : MonoBehaviour
{
	void Start ()
    {
		
	}
	
	void Update ()
	{

        // The pattern repeats every 30 frames and each dot count lasts 10 frames, e.g. frame 45
        // gives 45 % 30 = 15, so two dots show.
        if (Time.frameCount % 30 < 10)
        {
            GetComponent<Text>().text = "正在自动登录.";
     
        }
        else if (Time.frameCount % 30 < 20)
        {
            GetComponent<Text>().text = "正在自动登录..";
          
        }
        else
        {
            GetComponent<Text>().text = "正在自动登录...";
     
        }
	}

}
