/*
 * Shows a rolling on-screen log of the latest ten messages in a UI Text. Any thread may call the
 * static Log; each call is queued onto the main thread through Loom, appends the message to a
 * static list, drops the oldest entry past ten, and rewrites the whole Text one line per entry.
 * The component is created on first use: a scene object named "Log" with a child "Text" must exist
 * by then.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using Tools;

using EventHandleModel;
using Common;
using RoomInterface;
using ClientPlat;


namespace GameMaster
{
    public class GMLog : MonoBehaviour
    {
        /// <summary>
        /// Target label, rewritten in full on every Log call.
        /// </summary>
        public Text text;

        /// <summary>
        /// Static, so entries survive across component instances; holds at most ten after each Log
        /// call completes.
        /// </summary>
        static List<string> textQueue = new List<string>();

        private static GMLog instance;

        /// <summary>
        /// On first access this adds a GMLog component to the object named "Log" and binds the Text
        /// of its child "Text". Each later access returns the cached component.
        /// </summary>
        private static GMLog Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = GameObject.Find("Log");
                    instance = go.AddComponent<GMLog>();
                    instance.text = instance.transform.FindChild("Text").GetComponent<Text>();
                }
                return instance;
            }
        }

        public static void Log(string value)
        {
            Loom.DispatchToMainThread(()=> 
                {
                    textQueue.Add(value);
                    // The eleventh message makes the count 11, so the oldest is removed and ten
                    // lines are shown.
                    if(textQueue.Count > 10)
                    {
                        textQueue.RemoveAt(0);
                        Instance.text.text = string.Empty;
                        for(int i = 0; i < textQueue.Count;i++)
                        {
                            Instance.text.text += textQueue[i] + "\n";
                        }
                    }else
                    {
                        Instance.text.text = string.Empty;
                        for (int i = 0; i < textQueue.Count; i++)
                        {
                            Instance.text.text += textQueue[i] + "\n";
                        }
                    }
                });
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
