// Stand-in for the game's servers: the SMS side. A code "sent" to a phone is kept here and
// written to the console (there is no phone); the web-root calls check codes against it.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace ServerStandIn
{
    public class SmsBox
    {
        private readonly Dictionary<string, string> codes = new Dictionary<string, string>();

        public string Send(string phone)
        {
            string code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            lock (codes)
            {
                codes[phone ?? ""] = code;
            }
            Console.WriteLine("[sms] code for {0}: {1}", phone, code);
            return code;
        }

        /// <summary>The last code sent to phone (null if none).</summary>
        public string LastCode(string phone)
        {
            lock (codes)
            {
                string code;
                codes.TryGetValue(phone ?? "", out code);
                return code;
            }
        }

        public bool Check(string phone, string code)
        {
            string sent = LastCode(phone);
            return sent != null && sent == code;
        }
    }
}
