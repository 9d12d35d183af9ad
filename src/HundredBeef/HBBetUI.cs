/*
 * Handles the chip buttons: each chip button sets the static ChosenChouMaType that HBBetDesk puts
 * into a bet, sets SelectType, and greys the pressed button while returning the previously pressed
 * one to white. The repeat button changes only SelectType and the highlight, leaving
 * ChosenChouMaType at its last value.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HundredBeef
{
    public class HBBetUI : SingletonMono<HBBetUI>
    {
        private GameObject lastBtn;

        /// <summary>
        /// Values start at 1, so Clip100 is 1 while its ChosenChouMaType is 0; ClipUnknow is the
        /// starting selection.
        /// </summary>
        public enum ClipType
        {
            Clip100 = 1,
            Clip1000,
            Clip5000,
            Clip1W,
            Clip5W,
            Clip10W,
            ClipRepeat,
            ClipUnknow,
        };

        private ClipType _selectType = ClipType.ClipUnknow;

        public ClipType SelectType
        {
            get { return this._selectType; }

            set { this._selectType = value; }
        }

        /// <summary>
        /// Static, so HBBetDesk reads it without an instance; it stays -1 until a chip button is
        /// pressed.
        /// </summary>
        public static int ChosenChouMaType = -1;

        void Awake()
        {
            // Button child names are fixed; a missing one makes Awake throw.
            EventTriggerListener.Get(transform.Find("chip_100").gameObject).onClick = onclick_100;
            EventTriggerListener.Get(transform.Find("chip_1000").gameObject).onClick = onclick_1000;
            EventTriggerListener.Get(transform.Find("chip_5000").gameObject).onClick = onclick_5000;
            EventTriggerListener.Get(transform.Find("chip_1w").gameObject).onClick = onclick_1w;
            EventTriggerListener.Get(transform.Find("chip_5w").gameObject).onClick = onclick_5w;
            EventTriggerListener.Get(transform.Find("chip_10w").gameObject).onClick = onclick_10w;
            EventTriggerListener.Get(transform.Find("chip_Repeat").gameObject).onClick = onclick_repeat;
        }

        void onclick_100(GameObject go)
        {
            // Button order gives the chip types: chip_100 0, chip_1000 1, chip_5000 2, chip_1w 3,
            // chip_5w 4, chip_10w 5.
            ChosenChouMaType = 0;
            SelectType = ClipType.Clip100;
            BtnChangeInfo(go);
        }

        void onclick_1000(GameObject go)
        {
            ChosenChouMaType = 1;
            SelectType = ClipType.Clip1000;
            BtnChangeInfo(go);
        }

        void onclick_5000(GameObject go)
        {
            ChosenChouMaType = 2;
            SelectType = ClipType.Clip5000;
            BtnChangeInfo(go);
        }

        void onclick_1w(GameObject go)
        {
            ChosenChouMaType = 3;
            SelectType = ClipType.Clip1W;
            BtnChangeInfo(go);
        }

        void onclick_5w(GameObject go)
        {
            ChosenChouMaType = 4;
            SelectType = ClipType.Clip5W;
            BtnChangeInfo(go);
        }

        void onclick_10w(GameObject go)
        {
            ChosenChouMaType = 5;
            SelectType = ClipType.Clip10W;
            BtnChangeInfo(go);
        }

        void onclick_repeat(GameObject go)
        {
            // ChosenChouMaType is left as it was, so a bet after this uses the last chip chosen.
            SelectType = ClipType.ClipRepeat;
            BtnChangeInfo(go);
        }

        /// <summary>
        /// Pressing the already highlighted button does nothing; a new button is greyed and
        /// remembered, and the previous one goes back to white.
        /// </summary>
        void BtnChangeInfo(GameObject go)
        {
            if (go != null && lastBtn != go)
            {
                if (lastBtn != null)
                {
                    Image lastImg = lastBtn.GetComponent<Image>();
                    lastImg.color = Color.white;
                }
                if (go != null)
                {
                    Image img = go.GetComponent<Image>();
                    img.color = Color.gray;
                    lastBtn = go;
                }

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
