/*
 * Builds the banker queue list on screen by cloning a hidden template row, and shows the current
 * banker's name on the desk. Awake resolves the template, the list root and the desk name label by
 * fixed paths, so those objects must exist before any other call. HBBankerListUIMgr calls
 * DeleteBankerListUI and then SetBankerListUI once per queued player.
 */
using UnityEngine;
using RoomInterface;
using Tools;
using UnityEngine.UI;

namespace HundredBeef
{
    //管理上庄列表
    public class HBBankerListUI : SingletonMono<HBBankerListUI>
    {
        /// <summary>
        /// The template row; its parent is where every clone is placed, so both deleting and adding
        /// go through it.
        /// </summary>
        private Transform BankerItem;//上庄列表模板检索
        public Transform list_context;//上庄列表GameObject检索
        private Text ZhuangName;

        void Awake()
        {
            // The template is the demo row inside the scroll content.
            BankerItem = transform.Find("list_context/Viewport/Content/demo");
            list_context = transform.Find("list_context");
            ZhuangName = HBGamePlay.Instance.transform.Find("DeskUI/Area/Zhuang/ZhuangName").GetComponent<Text>();
        }
        //先删除之前的实例化结果
        public void DeleteBankerListUI()
        {
            // Destroy takes effect after the current frame, so the children are still enumerated
            // in full while the loop runs.
            foreach (Transform item in BankerItem.parent)
            {
                //跳过模板对象   模板不做删除
                if (item == BankerItem)
                {
                    continue;
                }
                //销毁实例化的对象
                else
                {
                    GameObject.Destroy(item.gameObject);
                }
            }
        }
        //设置上庄列表数据
        public void SetBankerListUI(string name, string money)
        {
            //实例化一个模板
            GameObject go = GameObject.Instantiate(BankerItem.gameObject);
            //赋名称
            go.transform.Find("name").GetComponent<Text>().text = name;
            //赋值
            go.transform.Find("money").GetComponent<Text>().text = money;
            //设置父节点
            go.transform.parent = BankerItem.parent;
            // Setting parent keeps the world position, so z is reset to 0 locally and scale to one
            // to match the other rows.
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, 0);
            go.transform.localScale = Vector3.one;
            // The desk banker name is refreshed once per added row, so an empty queue leaves it as
            // it was.
            SetZhuangName();
            //显示
            go.SetActive(true);
        }
        //本地保存庄家名字
        public void SetZhuangName()
        {
            // A banker seat with no player clears the name.
            RoomPlayer player = GameLogicTable.Instance.GetUserByDeskStation(Singleton<GameConfig>.GetInstance.iNowZhuang);
            if (player != null)
                ZhuangName.text = player.NickName;
            else
                ZhuangName.text = string.Empty;
        }
        //打开关闭上庄列表
        public void ShowList(bool showOrNot)
        {
            // Toggles only the list root; the rows inside are kept.
            list_context.gameObject.SetActive(showOrNot);
        }
    }
}
