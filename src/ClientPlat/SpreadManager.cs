/*
 * Handles promoter data over HTTP POST to the spread URL from WebConfig, with the "option"
 * parameter choosing the action. One request fetches the promoter record into a single
 * SpreaderInfo held by the instance. The other submits an application or an update. Each JSON
 * response is parsed into a dictionary, and its "status" value decides the outcome, which is
 * reported to the ISpreadMessage given to Init. Init must run before any callback fires, because
 * the callbacks use that listener without a null check.
 */
using System.Collections.Generic;
using Common;
using Tools;
using MiniJSON;

namespace ClientPlat
{
    // 推广员管理类
    public class SpreadLogic
    {
        /// <summary>
        /// This is set only by Init, and both callbacks dereference it.
        /// </summary>
        private ISpreadMessage SpreadMessage;
        /// <summary>
        /// A single record is reused and only overwritten field by field, so values from an earlier
        /// fetch stay when a later one finds no list items.
        /// </summary>
        private SpreaderInfo info = new SpreaderInfo();


        public SpreadLogic()
        {
        }
        public void Init(ISpreadMessage message)
        {
            this.SpreadMessage = message;
        }
        public SpreaderInfo SpreaderInfo
        {
            get
            {
                return this.info;
            }
        }
      
        //请求推广员信息
        public void RequestSpreadInfo(int userid)
        {
            string url = HNSingleton<WebConfig>.Instance.GetSpreadUrl();
            // Parameters and the tag are added before StartDown, and the reply arrives in
            // SpreadInfoCallback.
            HNHttpDwon hnHttpDwon = HNHttpDwon.DoPost(url, new CallBackArg<HNHttpDwon>(SpreadInfoCallback));
            (hnHttpDwon).AddPostParam("option", "GetTuiGuangInfo");
            (hnHttpDwon).AddPostParam("tgUserId", userid.ToString());
            (hnHttpDwon).Tag = "SpreadInfo";
            (hnHttpDwon).StartDown();
        }

        void SpreadInfoCallback(HNHttpDwon down)
        {
            // The first flag is false only on a transport error. The second flag is true only when
            // status 200 was handled.
            if (down.HaveError)
            {
                SpreadMessage.onSpreadInfo(false, false,"不明错误");
                return;
            }
            string msg = down.GetResponseText();
            HNLogger.Log("SpreadInfo response length:" + (msg == null ? 0 : msg.Length), nameof(SpreadLogic), nameof(SpreadInfoCallback));
            Dictionary<string, object> dict = HNJson.Deserialize(msg) as Dictionary<string, object>;
            // When "status" is absent, the value stays -1 and falls into the final else. JSON
            // integers come out as long, hence the cast through long.
            int status = -1;
            if (dict.ContainsKey("status"))
            {
                long retval = (long)dict["status"];
                status = (int)retval;
            }
            // Status 400 passes the server's "message" to the listener with the record flag false.
            if (status == 400)
            {
                string content = (string)dict["message"];
                HNLogger.Log("登录成功:" + content, "SpreadManager", nameof(SpreadInfoCallback));
                SpreadMessage.onSpreadInfo(true, false,content);
            }
            else if (status == 200)
            {

                // Only TuiguangUrl is optional. The other keys are read by the indexer, so a
                // missing key throws KeyNotFoundException.
                if (dict.ContainsKey("TuiguangUrl"))
                {
                    info.spreadUrl = (string)dict["TuiguangUrl"];
                }
                List<object> dataList = dict["list"] as List<object>;
                // Because of the break at the end of the body, only the first list element is ever
                // read.
                for (int i = 0; i < dataList.Count; i++)
                {
                    Dictionary<string, object> itemInfo = dataList[i] as Dictionary<string, object>;
                    info.userId = (int)((long)itemInfo["UserID"]);
                    info.reallName = (string)itemInfo["TrueName"];
                    info.applyTime = (string)itemInfo["ApplyTime"];
                    info.phoneNum = (string)itemInfo["Phone"];
                    info.address = (string)itemInfo["Address"];
                    info.bankName = (string)itemInfo["BankName"];
                    info.bankNum = (string)itemInfo["BankNo"];
                    info.personNum = (string)itemInfo["IDCardNo"];
                    info.spreadIncom = (long)itemInfo["MoneyCount"];
                    info.failedInfo = (string)itemInfo["Remark"];
                    info.IDCardImgUrlMain = (string)itemInfo["IDCardImgUrlMain"];
                    info.IDCardImgUrlOther = (string)itemInfo["IDCardImgUrlOther"];

                    long checkStatus = (long)itemInfo["CheckState"];
                    // CheckState 0 or 1 maps to ING, 2 to Success and 3 to Failed. Any other value
                    // leaves the previous applyStatus in place.
                    if(checkStatus == 0 ||checkStatus == 1)
                    {
                        info.applyStatus = Spreader_Staus.Spreader_Status_ING;
                    }
                    else if(checkStatus == 2)
                    {
                        info.applyStatus = Spreader_Staus.Spreader_Status_Success;
                    }
                    else if(checkStatus == 3)
                    {
                        info.applyStatus = Spreader_Staus.Spreader_Status_Failed;
                    }

                    break;
                }
                // Success is reported even when the list was empty and nothing was copied.
                SpreadMessage.onSpreadInfo(true, true,"成功");
            }
            else
            {
                SpreadMessage.onSpreadInfo(true, false,"不明错误");
            }
        }


        //请求成为代理
        public void RequestBeSpreader(int userId,string realName,string IDCardNo,string phone,string bankName,string bankNum,string address,string IDCardImgUrlMain,string IDCardImgUrlOther)
        {

            // This posts to the same endpoint as RequestSpreadInfo, with a different option value
            // selecting the add-or-update action.
            HNHttpDwon hnHttpDwon = HNHttpDwon.DoPost(HNSingleton<WebConfig>.Instance.GetSpreadUrl(), new CallBackArg<HNHttpDwon>(onBeSpreaderCallback));
            (hnHttpDwon).AddPostParam("option", "AddOrUpdateTuiGugang");
            (hnHttpDwon).AddPostParam("tgUserId", userId.ToString());
            (hnHttpDwon).AddPostParam("trueName", realName);
            (hnHttpDwon).AddPostParam("phone", phone);
            (hnHttpDwon).AddPostParam("address", address);
            (hnHttpDwon).AddPostParam("BankName", bankName);
            (hnHttpDwon).AddPostParam("BankNo", bankNum);
            (hnHttpDwon).AddPostParam("IDCardNo", IDCardNo);
            (hnHttpDwon).AddPostParam("IDCardImgUrlMain", IDCardImgUrlMain);
            (hnHttpDwon).AddPostParam("IDCardImgUrlOther", IDCardImgUrlOther);
            (hnHttpDwon).Tag = "BeSpreader";
            (hnHttpDwon).StartDown();
        }

        void onBeSpreaderCallback(HNHttpDwon down)
        {
            // These defaults yield a failure report with a generic message unless the server
            // returns 201 or 202.
            long status = -1;
            string errorInfo = "数据异常错误";
            bool isSecess = false;
            if(!down.HaveError)
            {
               
                string msg = down.GetResponseText();
                HNLogger.Log(msg, nameof(SpreadLogic), nameof(onBeSpreaderCallback));
                Dictionary<string, object> dict = HNJson.Deserialize(msg) as Dictionary<string, object>;

                // "status" is read without a ContainsKey check, so a response without it throws.
                status = (long)dict["status"];
                // Only 201 and 202 count as success. For any other status, the server's message is
                // not read, and the default errorInfo is sent.
                if(status == 202 ||status == 201)
                {
                    errorInfo = (string)dict["message"];
                    isSecess = true;
                }

            }
            // This is reached on every path, including a transport error, so the listener always
            // gets exactly one call.
            SpreadMessage.onBeSpreader(isSecess,errorInfo);
        }


    }

    public enum Spreader_Staus
    {
        /// <summary>
        /// This stays the default applyStatus until a fetch reads a recognised CheckState.
        /// </summary>
        Spreader_Status_NO,
        Spreader_Status_ING,
        Spreader_Status_Success,
        Spreader_Status_Failed
    }

    /// <summary>
    /// Filled by SpreadInfoCallback from one JSON list item. For example, personNum comes from
    /// IDCardNo, spreadIncom from MoneyCount and failedInfo from Remark.
    /// </summary>
    public class SpreaderInfo
    {
        public int userId;
        public long spreadIncom;
        public string reallName;
        public string personNum;
        public string phoneNum;
        public string address;
        public string bankName;
        public string bankNum;
        public string applyTime;
        public string spreadUrl;
        public string IDCardImgUrlMain;
        public string IDCardImgUrlOther;
        public string failedInfo;
        public Spreader_Staus applyStatus = Spreader_Staus.Spreader_Status_NO;
    }

    //推广收入明细
    public class Spread_PayInfo
    {
        public int PayUserID;                       //充值用户ID
        public long PayMoney;                       //充值金额
        public long GetMoney;                       //获得奖励
        public string PayType;                      //充值支付方式
        public string AddTime;                      //添加时间
        public string UserName;                     //充值用户昵称
    }

    //一代会员明细列表
    public class spread_layerInfo
    {
        public string trueName;                     //真实姓名
        public string userName;                       //用户昵称
        public long minMoney;                         //一代消费总额
        public long spreadIncome;                     //一代累计获得奖励
    }
}
