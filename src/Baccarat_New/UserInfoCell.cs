/*
 * Row cell that caches its icon, frame, VIP and text children by name on Awake. SetActiveData
 * stores an ActvitiesDataSource and then calls RefeshUI. The stored source is readable through the
 * read-only data property as well as the public _data field.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Baccarat_New
{
    /// <summary>
    /// 单个Cell对象
    /// </summary>
    public class UserInfoCell : MonoBehaviour
    {
        //UI上面的数据
        private Image headIcon, kuang, vipKuang, vipMark;
        private Text name, money;

        void Awake()
        {
            headIcon = this.transform.SearchChild<Image>("icon");
            kuang = this.transform.SearchChild<Image>("kuang");
            vipKuang = this.transform.SearchChild<Image>("vipkuang");
            vipMark = this.transform.SearchChild<Image>("vip");
            name = this.transform.SearchChild<Text>("name");
            money = this.transform.SearchChild<Text>("money");
        }

        public ActvitiesDataSource _data;

        public void SetActiveData(ActvitiesDataSource data)
        {
            _data = data;
            RefeshUI();
        }

        public ActvitiesDataSource data
        {
            get { return _data; }
        }

        void RefeshUI()
        {

        }

    }
}
