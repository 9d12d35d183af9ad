/*
 * Spawns and reveals card models on the 3D table for five areas. Awake caches five slot transforms
 * per area, the PaiFirst spawn root and the camera named 3D_Camera. Each of the three spawn
 * methods loads a Pai_<point> prefab under PaiFirst and points it at a slot. InstancePai also
 * stores each area's fifth card in GameConfig.paiAllShow, and FanPaiFun later reads that store to
 * flip those cards in turn through timed coroutines. Update lets the player click a card and pass
 * it to camera_pai.
 */
using UnityEngine;
using System.Collections;
using HundredBeef;

namespace HundredBeef
{
    public class HBPaiMode : SingletonMono<HBPaiMode>
    {
        //发牌源
        public Transform paiFirst_tf;

        //存储牌在区域的位置
        private Transform[] PaiEasts = new Transform[5];
        /// <summary>
        /// Each slot array is indexed by card position 0–4. The switch statements map area 0 to
        /// PaiZhuangs (PaiArea1) and areas 1–4 to East, South, West and North (PaiArea2–PaiArea5).
        /// </summary>
        private Transform[] PaiSouths = new Transform[5];
        private Transform[] PaiWests = new Transform[5];
        private Transform[] PaiNorths = new Transform[5];
        private Transform[] PaiZhuangs = new Transform[5];

        //3D相机
        private Camera m3DCamera;

        void Awake()
        {
            for (int i = 0; i < 5; i++)
            {
                // Slot children are numbered from 1, so slot i comes from Pai(i+1).
                PaiEasts[i] = transform.Find("PaiArea2/Pai" + (i + 1));
                if (PaiEasts[i] == null)
                {
                    Debug.LogError("No Such Object");
                }

                PaiSouths[i] = transform.Find("PaiArea3/Pai" + (i + 1));
                if (PaiSouths[i] == null)
                {
                    Debug.LogError("No Such Object");
                }

                PaiWests[i] = transform.Find("PaiArea4/Pai" + (i + 1));
                if (PaiWests[i] == null)
                {
                    Debug.LogError("No Such Object");
                }

                PaiNorths[i] = transform.Find("PaiArea5/Pai" + (i + 1));
                if (PaiNorths[i] == null)
                {
                    Debug.LogError("No Such Object");
                }

                PaiZhuangs[i] = transform.Find("PaiArea1/Pai" + (i + 1));
                if (PaiZhuangs[i] == null)
                {
                    Debug.LogError("No Such Object");
                }
            }

            paiFirst_tf = transform.Find("PaiFirst");
            if (paiFirst_tf == null)
            {
                Debug.LogError("No Such Object");
            }
            //寻找摄像机===>不要这么重复多次去寻找，直接声请个全局变量保存
            Camera[] cameras = Object.FindObjectsOfType<Camera>();
            // If several cameras share the name, the last one found is kept. Update's raycast
            // needs this field to be set.
            foreach (var cc in cameras)
            {
                if (cc.name == "3D_Camera")
                {
                    m3DCamera = cc;
                }
            }
        }

        /// <summary>
        /// 生成一张牌 发牌的
        /// </summary>
        public void InstancePai(int paiIndex, int iArea, byte paiPoint, int pai_25_indxe)
        {
            Transform parent = null;
            switch (iArea)
            {
                case 0:
                    parent = PaiZhuangs[paiIndex];
                    break;
                case 1:
                    parent = PaiEasts[paiIndex];
                    break;
                case 2:
                    parent = PaiSouths[paiIndex];
                    break;
                case 3:
                    parent = PaiWests[paiIndex];
                    break;
                case 4:
                    parent = PaiNorths[paiIndex];
                    break;
                default:
                    break;

            }
            if (parent == null)
            {
                Debug.LogError("No Such Object" + iArea);
            }

            // The prefab is chosen by point value. It starts under PaiFirst, 10 units up and
            // rotated 180° about X, and is then given the slot's world position as its
            // destination.
            Transform paiTf = Singleton<ResoucesLoader>.GetInstance.Load("Pai/Pai_" + paiPoint, null).transform;
            paiTf.gameObject.SetActive(true);
            paiTf.SetParent(paiFirst_tf);
            paiTf.localPosition = new Vector3(0, 10, 0);
            paiTf.localRotation = Quaternion.Euler(180, 0, 0);
            paiTf.localScale = new Vector3(1, 1, 1);

            // The fifth card (index 4) of an area is laid at zero rotation at z -20 and stored in
            // paiAllShow under its area, replacing any earlier entry. This gives FanPaiFun one
            // card per area to flip.
            if (paiIndex == 4)
            {
                paiTf.localEulerAngles = new Vector3(0, 0, 0);
                paiTf.localPosition = new Vector3(0f, 0, -20);
                if (Singleton<GameConfig>.GetInstance.paiAllShow.ContainsKey(iArea))
                {
                    Debug.LogError("Error Here");
                    Singleton<GameConfig>.GetInstance.paiAllShow[iArea] = paiTf;
                }
                else
                {
                    Singleton<GameConfig>.GetInstance.paiAllShow.Add(iArea, paiTf);
                }
            }

            Pai pai = paiTf.GetComponent<Pai>();
            if (pai != null)
            {
                pai.SetDestPos(parent.position);
                pai.set_pai_point(paiPoint);
                pai.Show(pai_25_indxe, iArea,paiIndex );
            }
            else
            {
                Debug.LogError("No Such Component");
            }

        }

        /// <summary>
        /// 生成一张背面朝上的牌 直接生成的
        /// </summary>
        public void ShowPaiWithoutFanPai(int paiIndex, int iArea, byte paiPoint, int pai_25_indxe)
        {
            // This spawns the same way as InstancePai but calls ShowReload and records nothing in
            // paiAllShow, so FanPaiFun never flips cards made here.
            Transform parent = null;
            switch (iArea)
            {
                case 0:
                    parent = PaiZhuangs[paiIndex];
                    break;
                case 1:
                    parent = PaiEasts[paiIndex];
                    break;
                case 2:
                    parent = PaiSouths[paiIndex];
                    break;
                case 3:
                    parent = PaiWests[paiIndex];
                    break;
                case 4:
                    parent = PaiNorths[paiIndex];
                    break;
                default:
                    break;

            }
            if (parent == null)
            {
                Debug.LogError("No Such Object" + iArea);
            }

            Transform paiTf = Singleton<ResoucesLoader>.GetInstance.Load("Pai/Pai_" + paiPoint, null).transform;
            paiTf.gameObject.SetActive(true);
            paiTf.SetParent(paiFirst_tf);
            paiTf.localPosition = new Vector3(0, 10, 0);
            paiTf.localRotation = Quaternion.Euler(180, 0, 0);
            paiTf.localScale = new Vector3(1, 1, 1);

            Pai pai = paiTf.GetComponent<Pai>();
            if (pai != null)
            {
                pai.SetDestPos(parent.position);
                pai.set_pai_point(paiPoint);
                pai.ShowReload(pai_25_indxe, iArea, paiIndex);
            }
            else
            {
                Debug.LogError("No Such Component");
            }

        }

        /// <summary>
        /// 生成没有动画的牌.
        /// </summary>
        /// <param name="paiIndex"></param>
        /// <param name="iArea"></param>
        /// <param name="paiPoint"></param>
        public void ShowPaiDirect(int paiIndex, int iArea, byte paiPoint)
        {
            // Unlike the other spawners, this puts the card at PaiFirst's origin and never gives
            // Pai a destination or a Show call. A missing Pai component is skipped without a log.
            Transform parent = null;
            switch (iArea)
            {
                case 0:
                    parent = PaiZhuangs[paiIndex];
                    break;
                case 1:
                    parent = PaiEasts[paiIndex];
                    break;
                case 2:
                    parent = PaiSouths[paiIndex];
                    break;
                case 3:
                    parent = PaiWests[paiIndex];
                    break;
                case 4:
                    parent = PaiNorths[paiIndex];
                    break;
                default:
                    break;
            }
            if (parent == null)
            {
                Debug.LogError("No Such Object" + iArea);
            }

            Transform paiTf = Singleton<ResoucesLoader>.GetInstance.Load("Pai/Pai_" + paiPoint, null).transform;
            paiTf.gameObject.SetActive(true);
            paiTf.SetParent(paiFirst_tf);
            paiTf.localPosition = new Vector3(0, 0, 0);
            paiTf.localRotation = Quaternion.Euler(180, 0, 0);
            paiTf.localScale = new Vector3(1, 1, 1);

            Pai pai = paiTf.GetComponent<Pai>();
            if (pai != null)
            {
                pai.set_pai_point(paiPoint);
            }
        }

        /// <summary>
        /// Stopping all coroutines cancels any pending ToFanPai and ToShwoZhongJiangArea waits that
        /// FanPaiFun started.
        /// </summary>
        public void GameResult()
        {
            StopAllCoroutines();
        }

        /// <summary>
        /// 翻牌
        /// </summary>
        public void FanPaiFun()
        {
            // Flipping starts at GameConfig.iSendCardPosition and wraps around the five areas. For
            // example, a start of 3 gives the order 3,4,0,1,2.
            int areaID = Singleton<GameConfig>.GetInstance.iSendCardPosition;
            //显示中奖区域牛点数，
            StartCoroutine(("ToShwoZhongJiangArea"), 7.5f);
            // Loop pass i starts flipping at 5 + i seconds and shows its niu 1.2 s later, so the
            // last one appears at 10.2 s. ToShwoZhongJiangArea calls ShowNiu at 12 + 7.5 = 19.5 s.
            for (int i = 0; i < 5; i++)
            {
                // pp is a struct, so each coroutine receives its own copy of info.
                pp info;
                info.areaID = areaID;
                // paiAllShow must already hold an entry for every area, which InstancePai adds
                // when it deals each area's fifth card.
                info.tf = Singleton<GameConfig>.GetInstance.paiAllShow[areaID];
                info.s = i * 1.0f;

                StartCoroutine(("ToFanPai"), info);

                areaID++;
                if (areaID > 4)
                {
                    areaID = 0;
                }
            }
        }


        IEnumerator ToFanPai(pp p)
        {
            yield return new WaitForSeconds(5f);
            yield return new WaitForSeconds(p.s);
            // ShowAreaNiu and PlayAudioNiuJi below need HBNiuNumberUI to already hold the shape
            // array from ShowNumberUI or ShowNumberUIReload.
            p.tf.localEulerAngles = new Vector3(0, 0, 0);

            Pai pai = p.tf.GetComponent<Pai>();
            if (pai != null)
            {
                pai.PlayFanPaiAni();
            }

            //处理摄像机
            SingletonMono<camera_pai>.GetInstance.OnClickButton();
            //===>小牌出现牛数
             yield return new WaitForSeconds(1.2f);
            SingletonMono<HBNiuNumberUI>.GetInstance.ShowAreaNiu(p.areaID);

            SingletonMono<HBNiuNumberUI>.GetInstance.PlayAudioNiuJi(p.areaID);
        }

        IEnumerator ToShwoZhongJiangArea(float s)
        {
            // The extra s from the StartCoroutine call is added to this fixed wait.
            yield return new WaitForSeconds(12f);
            yield return new WaitForSeconds(s);
            Singleton<HBPaiModeMgr>.GetInstance.ShowNiu();
        }


        /// <summary>
        /// 删除牌
        /// </summary>
        public void DeletPaiList()
        {
            DeletePaiItemListFromParent(paiFirst_tf);
        }

        private void DeletePaiItemListFromParent(Transform parent)
        {
            // GetComponentsInChildren is called without includeInactive, so only active Pai
            // objects under PaiFirst are found. Destroy removes them at the end of the frame.
            Pai[] paiItem = parent.GetComponentsInChildren<Pai>();
            foreach (Pai pp in paiItem)
            {
                Destroy(pp.gameObject);
            }
        }

        /// <summary>
        /// Clicks count only while camera_pai.CanLook is true. A ray hit on a Pai within 1000 units
        /// hands that card and its point to camera_pai and opens its view. CanLook is then set to
        /// false, so no other card is picked until something sets it true again.
        /// </summary>
        void Update()
        {
            //检验是否已经点了确认
            if (!SingletonMono<camera_pai>.GetInstance.CanLook)
            {
                return;
            }
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit hit;
                if (Physics.Raycast(m3DCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000f))
                {
                    Pai pai = hit.transform.gameObject.GetComponent<Pai>();
                    if (pai != null)
                    {
                        //记录这张牌
                        SingletonMono<camera_pai>.GetInstance.SetAttachPai(pai);

                        SingletonMono<camera_pai>.GetInstance.set_pai_point(pai.GetPoint());
                        //打开视角遮罩
                        SingletonMono<camera_pai>.GetInstance.ShowUI(true);

                        //屏蔽重复点击
                        SingletonMono<camera_pai>.GetInstance.CanLook = false;
                    }
                }
            }
        }

        /// <summary>
        /// Arguments for one ToFanPai run: the area, that area's card from paiAllShow, and an extra
        /// delay s in seconds added after the fixed 5 s.
        /// </summary>
        public struct pp
        {
            public int areaID;
            public Transform tf;
            public float s;
        }
    }

}
