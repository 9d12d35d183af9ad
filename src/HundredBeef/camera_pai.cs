/*
 * Runs a close-up card view attached to this camera. On Awake it finds or loads a pai2_0_3D mesh,
 * hands it a reference back to this object and hides it. set_pai_point shows the mesh and passes
 * it a point. PlayFanPai and OnClickButton hide the mesh again and set CanLook back to true. The
 * Canvas child is looked up in Start and is switched on and off through ShowUI.
 */
using UnityEngine;
using Tools;

namespace HundredBeef
{
    public class camera_pai : SingletonMono<camera_pai>
    {
        private GameObject _canvas;

        Pai mPai;

        pai2_0_3D mPai3D;
        bool bCanLook = true;


        public bool CanLook
        {
            get
            {
                return bCanLook;
            }

            set
            {
                bCanLook = value;
            }
        }

        void Awake()
        {
            // An existing child mesh is reused. The prefab is loaded only if none is found, and is
            // then placed 2 units ahead of the camera at a fixed rotation and scale.
            mPai3D = GetComponentInChildren<pai2_0_3D>();
            if (mPai3D == null)
            {
                GameObject paiMesh = ResoucesLoader.GetInstance.Load("Pai3D/Pai_mesh", null);
                paiMesh.transform.parent = transform;
                paiMesh.transform.position = transform.position + transform.forward * 2f;
                paiMesh.transform.eulerAngles = transform.localEulerAngles + new Vector3(270, 90, 0);
                paiMesh.transform.localScale = new Vector3(0.025f, 0.05f, 0.025f);
                mPai3D = paiMesh.GetComponent<pai2_0_3D>();
            }
            mPai3D.gameObject.layer = 21;
            // Gives the mesh a reference back to this object before hiding it. It stays hidden
            // until set_pai_point is called.
            mPai3D.SetCameraPaiScript(this);
            mPai3D.gameObject.SetActive(false);
            bCanLook = true;
        }

        public void SetAttachPai(Pai pai)
        {
            mPai = pai;
        }

        public void PlayFanPai()
        {
            // SetAttachPai must have been called first, since mPai is otherwise unassigned.
            mPai.PlayFanPaiAni();
            mPai3D.BackGame();
            mPai3D.gameObject.SetActive(false);

            CanLook = true;
        }
        public void set_pai_point(Vector2 p)
        {
            mPai3D.gameObject.SetActive(true);
            mPai3D.set_pai_point(p);
        }

        void Start()
        {
            if (_canvas == null)
            {
                // The canvas is found by the child name "Canvas" in Start. ShowUI or OnClickButton
                // called before Start would meet a null _canvas.
                _canvas = transform.Find("Canvas").gameObject;
            }

        }
        public void OnClickButton()
        {
            _canvas.GetComponent<Canvas>().enabled = false;
            mPai3D.BackGame();
            mPai3D.gameObject.SetActive(false);
            CanLook = true;
            Debug.Log("click");
        }

        /// <summary>
        /// 冲激牌界面
        /// </summary>
        /// <param name="b"></param>
        public void ShowUI(bool b)
        {
            _canvas.GetComponent<Canvas>().enabled=b;
        }

    }
}
