/*
 * A left-side store tab that shows a selected or deselected image. When its Trigger button is
 * clicked, it asks its StoreLeftButtonPanel to update every tab's highlight and then has
 * StoreControl show the page for nameId.
 */
namespace Store
{
    using UnityEngine;
    using UnityEngine.UI;

    public class StoreLeftButton : MonoBehaviour, IItemEnable
    {
        public int nameId;
        GameObject selectTag;
        GameObject deselectTag;
        
        Button btnOnclick;

        StoreLeftButtonPanel parent;

        /// <summary>
        /// The two images are toggled opposite each other, so exactly one of them is visible after
        /// either call.
        /// </summary>
        void IItemEnable.OnItemDeselect()
        {        
            selectTag.gameObject.SetActive(false);
            deselectTag.gameObject.SetActive(true);            
        }

        void IItemEnable.OnItemSelect()
        {
            selectTag.gameObject.SetActive(true);
            deselectTag.gameObject.SetActive(false);
        }

        /// <summary>
        /// StoreLeftButtonPanel.AddChild calls this. OnClick needs it to have run, because parent
        /// stays null otherwise and the SelecetedChild call throws.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent.GetComponent<StoreLeftButtonPanel>();
        }

        // Use this for initialization
        void Awake()
        {
            selectTag = transform.Find("ImageSelect").gameObject;
            deselectTag = transform.Find("ImageDeselect").gameObject;
            btnOnclick = transform.Find("Trigger").GetComponent<Button>();
            btnOnclick.onClick.AddListener(OnClick);
        }

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnClick()
        {         
            
            parent.SelecetedChild(this);
            StoreControl.Instance.ShowPage(nameId);
        }
    }
}
