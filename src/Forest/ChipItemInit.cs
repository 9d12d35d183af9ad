/*
 * Fills five chip labels from ReceiveData.Instance.iNoteValue with a short text form. FindChild
 * runs only once, whether Awake or Init reaches it first.
 */
using UnityEngine;
using Tools;
using UnityEngine.UI;

namespace Forest
{
    public class ChipItemInit : MonoBehaviour
    {
        public static ChipItemInit Instance;
        public Text[] chipItem;

        bool findChild = false;

        void Awake()
        {
            Instance = this;
            FindChild();
        }

        void FindChild()
        {
            if (findChild)
                return;
            // The flag is set before the lookup, so a second call never rebuilds the array.
            findChild = true;
            chipItem = new Text[5];
            for (int i = 1; i <= 5; i++)
            {
                // Paths run item1/ChipItemCount1 to item5/ChipItemCount5, filling array slots 0 to
                // 4.
                string path = string.Format("item{0}/ChipItemCount{0}", i);
                Transform tf = transform.Find(path);
                Text text = tf.gameObject.GetComponent<Text>();
                text.resizeTextForBestFit = true;
                chipItem[i - 1] = text;
            }
        }

        public void Init()
        {
            FindChild();
            // iNoteValue must hold at least five entries.
            for (int i = 0; i < chipItem.Length; i++)
            {
                Text item = chipItem[i];
                item.text = GetStringByInt(ReceiveData.Instance.iNoteValue[i]);
            }
        }

        private string GetStringByInt(int value)
        {
            // Integer division truncates: 999 gives "999", 2500 gives "2千" and 15000 gives "1万".
            // Any negative value falls into the first branch.
            if (value < 1000)
            {
                return value.ToString();
            }
            else if (value < 10000)
            {
                return (value / 1000) + "千";
            }
            else
            {
                return (value / 10000) + "万";
            }
        }


    }
}
