/*
 * Singleton listing the payment types offered, seeded with weiXinPay and aliPay in its private
 * constructor; IsAvaible tests membership of that public list.
 */
using System.Collections.Generic;
using System.Linq;
using Tools;

namespace HallUI
{
    public class PayConfig : HNSingleton<PayConfig>
    {
        public List<PayType> PayTypeAvaible = new List<PayType>();

        private PayConfig()
        {
            PayTypeAvaible.Add(PayType.weiXinPay);
            PayTypeAvaible.Add(PayType.aliPay);
        }

        public bool IsAvaible(PayType type)
        {
            return PayTypeAvaible.Contains(type);
        }
    }
}
