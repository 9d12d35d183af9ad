/*
 * Instance creates the root object, and AddComponent runs Awake before returning, so the canvas,
 * the three layers and both masks already exist when Instance hands back the component. Drawing
 * order follows sibling order, so the layers are made normal, fixed, popup to stack the popup
 * layer on top. Each mask is made before any page can join its layer, so it sits under them,
 * starts hidden, and passes its clicks on to that layer's event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace CellInteraction
{
    /// <summary>
    /// 界面根节点
    /// Made by code on first use and kept across scenes. Pages are parented under the layer of
    /// their UIType: normal at the bottom, then fixed, then popup on top. Each of the fixed and
    /// popup layers holds a mask button as its first child, under the pages of that layer.
    /// </summary>
    public class UIRoot : MonoBehaviour
    {
        static UIRoot _Instance = null;

        public Transform normalRoot;
        public Transform fixedRoot;
        public Transform popupRoot;

        public Button fixedBg;
        public Button popupBg;

        /// <summary>
        /// 遮罩点击事件
        /// </summary>
        public event Action fixedBgEvent;
        public event Action popupBgEvent;

        public static UIRoot Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed root as null, so a fresh
                // root is built then.
                if (_Instance == null)
                {
                    GameObject root = new GameObject("UIRoot", typeof(RectTransform));
                    DontDestroyOnLoad(root);
                    _Instance = root.AddComponent<UIRoot>();
                }
                return _Instance;
            }
        }

        void Awake()
        {
            Canvas canvas = gameObject.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceOverlay;
            gameObject.AddComponent<GraphicRaycaster>();
            // The screen size is read once, when the root is created.
            GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);

            normalRoot = CreateLayer("NormalRoot");
            fixedRoot = CreateLayer("FixedRoot");
            popupRoot = CreateLayer("PopupRoot");
            // The lambda looks up the event only at click time, so handlers added after Awake are
            // still called. With no handler, a click does nothing.
            fixedBg = CreateMask("FixedBg", fixedRoot, () => { if (fixedBgEvent != null) fixedBgEvent(); });
            popupBg = CreateMask("PopupBg", popupRoot, () => { if (popupBgEvent != null) popupBgEvent(); });
        }

        Transform CreateLayer(string layerName)
        {
            GameObject layer = new GameObject(layerName, typeof(RectTransform));
            RectTransform rect = layer.GetComponent<RectTransform>();
            rect.SetParent(transform, false);
            Stretch(rect);
            return rect;
        }

        Button CreateMask(string maskName, Transform layer, Action onClick)
        {
            GameObject mask = new GameObject(maskName, typeof(RectTransform));
            RectTransform rect = mask.GetComponent<RectTransform>();
            rect.SetParent(layer, false);
            Stretch(rect);
            Image image = mask.AddComponent<Image>();
            image.color = new Color(0f, 0f, 0f, 0.4f);
            Button button = mask.AddComponent<Button>();
            button.onClick.AddListener(() => onClick());
            // A hidden mask neither draws nor takes clicks until it is activated.
            mask.SetActive(false);
            return button;
        }

        static void Stretch(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.anchoredPosition = Vector2.zero;
            // With anchors at 0 and 1, a zero offset and a zero sizeDelta make the rect exactly
            // fill its parent.
            rect.sizeDelta = Vector2.zero;
            rect.localScale = Vector3.one;
        }
    }
}
