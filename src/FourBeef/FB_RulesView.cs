/*
 * Shows the payout rules panel and fills its eleven multiplier labels, NiuBeishu/0 to
 * NiuBeishu/10, from an array in index order.
 */
using System.Collections.Generic;
using UnityEngine;
using FourBeef;
using UnityEngine.UI;

namespace FourBeef
{
    public class FB_RulesView : MonoBehaviour
    {
        private GameObject RulesPanel;
        List<Text> RulesNo = new List<Text>();
        private void Awake()
        {
            FindChildren();
        }


        private void FindChildren()
        {
            RulesPanel = transform.Find("RulesPanel").gameObject;
            FBTools_FindGameObject BaseFind = FBTools_FindGameObject.GetInstance;
            BaseFind.SetRootUI(RulesPanel.transform);
            // Labels are found directly under the panel, not through the finder, and each must
            // exist or Awake throws.
            for (int i = 0; i < 11; i++)
            {
                string NiuNumPath = "NiuBeishu/" + i.ToString();
                RulesNo.Add(RulesPanel.transform.Find(NiuNumPath).GetComponent<Text>());
            }
        }

        public void SetRulesData(int[] NiuRate)
        {
            // NiuRate[i] goes to label i. An array longer than eleven throws, and a shorter one
            // leaves the remaining labels unchanged.
            for (int i = 0; i < NiuRate.Length; i++)
            {
                RulesNo[i].text = NiuRate[i].ToString();
            }
        }
        
        public void IsShowRulesPanel(bool isShow)
        {
            RulesPanel.SetActive(isShow);
        }


    }
}
