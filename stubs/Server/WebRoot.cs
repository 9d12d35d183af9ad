// Stand-in for the game's servers: the web-root calls of the client (WebConfig, FeatureConfig,
// PopWindowContent, AnnouncementWindow, ShopView), answered as JSON from what the stand-in holds.
using System;
using System.Collections.Generic;
using ClientPlat;

namespace ServerStandIn
{
    public static class WebRoot
    {
        /// <summary>public/xmlhttpuser.aspx?type=...</summary>
        public static Dictionary<string, object> UserCall(World world, Dictionary<string, string> args)
        {
            string type = Arg(args, "type");
            string phone = Arg(args, "Phone");
            string account = Arg(args, "Account");
            string code = Arg(args, "code");
            switch (type.ToLowerInvariant())
            {
                case "getphonecode":
                    if (Arg(args, "subtype") == "0" && world.Accounts.Find(phone) != null)
                    {
                        return Result(1, "该手机号已注册");
                    }
                    return SendCode(world, phone);
                case "getloginphonecode":
                    return SendCode(world, phone);
                case "testmob_phonecode":
                    return world.Sms.Check(phone, code) ? Result(0, "验证成功") : Result(1, "验证码错误");
                case "getresetphonecode":
                    if (!PhoneOfAccount(world, phone, account))
                    {
                        return Result(1, "账号与手机号不符");
                    }
                    return SendCode(world, phone);
                case "testresetphonecode":
                    if (!PhoneOfAccount(world, phone, account) || !world.Sms.Check(phone, code))
                    {
                        return Result(1, "验证码错误");
                    }
                    return Result(0, "验证成功");
                case "resetaccountpws":
                    if (!PhoneOfAccount(world, phone, account) || !world.Sms.Check(phone, code))
                    {
                        return Result(1, "验证码错误");
                    }
                    if (string.IsNullOrEmpty(Arg(args, "Pwd")))
                    {
                        return Result(1, "密码不能为空");
                    }
                    world.Accounts.Find(account).Password = Arg(args, "Pwd");
                    return Result(0, "密码修改成功");
                case "addorder":
                    // the order is made; the pay stand-in then answers unpaid, so it is never paid
                    Dictionary<string, object> order = Result(1, "创建订单成功");
                    order["OrderID"] = DateTime.Now.ToString("yyyyMMddHHmmss") + Accounts.NewSecret(6);
                    return order;
                case "getorder":
                case "paysucceedbyios":
                    // pay is not served: every order stays unpaid
                    return Result(0, "充值暂未开通");
                case "getsystemmsg":
                    return NoticeList(world, "ID", "MContent");
                case "getgamenotice":
                    return NoticeList(world, "id", "content");
                default:
                    return Result(1, "unknown type " + type);
            }
        }

        /// <summary>public/auditconfig.ashx, action=GetFeatureConfig | GetServiceInfo | GetShareInfo</summary>
        public static Dictionary<string, object> AuditConfig(World world, Dictionary<string, string> args)
        {
            List<object> content = new List<object>();
            string action = Arg(args, "action");
            if (action == "GetFeatureConfig")
            {
                foreach (FeatureType feature in Enum.GetValues(typeof(FeatureType)))
                {
                    if (feature != FeatureType.None)
                    {
                        content.Add(new Dictionary<string, object> { { "AttrKey", feature.ToString() }, { "AdrOpen", true } });
                    }
                }
            }
            else if (action == "GetServiceInfo" || action == "GetShareInfo")
            {
                content.Add(Para("CustomTel", world.Settings.CustomTel));
                content.Add(Para("ShareUrl", world.HttpRoot + "share"));
                content.Add(Para("ShareContent", "share"));
            }
            else
            {
                return Result(1, "unknown action " + action);
            }
            Dictionary<string, object> answer = Result(0, "");
            answer["content"] = content;
            return answer;
        }

        private static Dictionary<string, object> Para(string name, string value)
        {
            return new Dictionary<string, object> { { "ParaName", name }, { "ParaValue", value } };
        }

        private static Dictionary<string, object> SendCode(World world, string phone)
        {
            if (string.IsNullOrEmpty(phone))
            {
                return Result(1, "手机号不能为空");
            }
            world.Sms.Send(phone);
            return Result(0, "验证码已发送");
        }

        /// <summary>The account exists and the phone is the one it is bound to (or its name).</summary>
        private static bool PhoneOfAccount(World world, string phone, string name)
        {
            Account account = world.Accounts.Find(name);
            return account != null && !string.IsNullOrEmpty(phone) && (account.Phone == phone || account.Name == phone);
        }

        private static Dictionary<string, object> NoticeList(World world, string idKey, string contentKey)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < world.Notices.Count; i++)
            {
                list.Add(new Dictionary<string, object> { { idKey, i + 1 }, { "title", "公告" }, { contentKey, world.Notices[i] } });
            }
            Dictionary<string, object> answer = Result(0, "");
            answer["list"] = list;
            return answer;
        }

        private static Dictionary<string, object> Result(int rs, string msg)
        {
            return new Dictionary<string, object> { { "rs", rs }, { "msg", msg } };
        }

        private static string Arg(Dictionary<string, string> args, string name)
        {
            string value;
            return args.TryGetValue(name, out value) && value != null ? value : "";
        }
    }
}
