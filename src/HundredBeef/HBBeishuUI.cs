/*
 * Shows GameConfig's bCardShapeBase values on the table, one per Text child of BeishuBG/NiuBeishu
 * named by its index.
 */
using UnityEngine;
using UnityEngine.UI;
using Tools;

namespace HundredBeef
{
    public class HBBeishuUI : SingletonMono<HBBeishuUI>
    {
        private Transform NiuBeishu;

        private void Awake()
        {
            NiuBeishu = transform.Find("BeishuBG/NiuBeishu");
        }

        public void SetCardShapeBase()
        {
            // Entry i goes to the child named i, e.g. bCardShapeBase[3] into child "3"; a missing
            // child makes GetComponent throw.
            for (int i = 0; i < Singleton<GameConfig>.GetInstance.bCardShapeBase.Length; i++)
            {
                NiuBeishu.Find(i.ToString()).GetComponent<Text>().text = Singleton<GameConfig>.GetInstance.bCardShapeBase[i].ToString();
            }
        }

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
