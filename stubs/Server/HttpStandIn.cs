// Stand-in for the game's servers: the HTTP side on loopback. It serves the server list
// (SConfig.cfg, read by TransitionalSence.GetHttpServerCallBack and ServerConfig), the version file
// AppVersion.xml (VersionManager), the bundles it lists as blank files, and the web-root calls
// (public/xmlhttpuser.aspx, public/auditconfig.ashx) answered from what the stand-in holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Web;
using System.Xml;
using AssetsManager;
using ClientPlat;

namespace ServerStandIn
{
    public class HttpStandIn
    {
        private readonly World world;
        private HttpListener listener;
        private byte[] blankBundle;

        public HttpStandIn(World world)
        {
            this.world = world;
        }

        public int Port { get; private set; }

        /// <summary>The update root (WebConfig.DownLoadUpdateAddress): AssetBundles/ lies under it.</summary>
        public static string UpdateRoot(string host, int port)
        {
            return string.Format("http://{0}:{1}/update", host, port);
        }

        public int Start(int port)
        {
            if (!IPAddress.IsLoopback(IPAddress.Parse(world.Settings.Host)))
            {
                throw new ArgumentException("the stand-in listens on loopback only, not " + world.Settings.Host);
            }
            blankBundle = BlankBundle();
            listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://{0}:{1}/", world.Settings.Host, port));
            listener.Start();
            Port = port;
            listener.BeginGetContext(OnContext, null);
            Console.WriteLine("[http] listening on http://{0}:{1}/", world.Settings.Host, port);
            return port;
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
            }
        }

        private void OnContext(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnContext, null);
            }
            catch (Exception)
            {
                return;
            }
            try
            {
                Serve(context);
            }
            catch (Exception ex)
            {
                Console.WriteLine("[http] {0} failed: {1}", context.Request.Url, ex);
                Reply(context, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            string lower = path.ToLowerInvariant();
            Dictionary<string, string> args = Arguments(context.Request);
            Console.WriteLine("[http] {0} {1}", context.Request.HttpMethod, context.Request.Url.PathAndQuery);

            if (lower.EndsWith("/sconfig.cfg"))
            {
                ReplyText(context, "text/xml", ServerList());
            }
            else if (lower == "/update/assetbundles/appversion.xml")
            {
                ReplyText(context, "text/xml", VersionFile());
            }
            else if (lower.StartsWith("/update/assetbundles/"))
            {
                string bundle = path.Substring("/update/AssetBundles/".Length);
                string folder = AssetBundleStr.Config + "/";
                if (bundle.StartsWith(folder) && BundleNames().Contains(bundle.Substring(folder.Length)))
                {
                    Reply(context, 200, "application/octet-stream", blankBundle);
                }
                else
                {
                    Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("no bundle " + bundle));
                }
            }
            else if (lower.EndsWith("/public/xmlhttpuser.aspx"))
            {
                world.UserCallUrls.Enqueue(context.Request.Url.PathAndQuery);
                ReplyJson(context, WebRoot.UserCall(world, args));
            }
            else if (lower.EndsWith("/public/auditconfig.ashx"))
            {
                ReplyJson(context, WebRoot.AuditConfig(world, args));
            }
            else
            {
                Reply(context, 404, "text/plain", Encoding.UTF8.GetBytes("not held: " + path));
            }
        }

        /// <summary>Query and form arguments, names without case.</summary>
        private static Dictionary<string, string> Arguments(HttpListenerRequest request)
        {
            Dictionary<string, string> args = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            Add(args, request.Url.Query.TrimStart('?'));
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    string body = reader.ReadToEnd();
                    if (request.ContentType != null && request.ContentType.StartsWith("multipart/form-data"))
                    {
                        AddMultipart(args, body, request.ContentType);
                    }
                    else
                    {
                        Add(args, body);
                    }
                }
            }
            return args;
        }

        private static void Add(Dictionary<string, string> args, string query)
        {
            var values = HttpUtility.ParseQueryString(query);
            foreach (string key in values.AllKeys)
            {
                if (key != null)
                {
                    args[key] = values[key];
                }
            }
        }

        private static void AddMultipart(Dictionary<string, string> args, string body, string contentType)
        {
            int at = contentType.IndexOf("boundary=");
            if (at < 0)
            {
                return;
            }
            string boundary = "--" + contentType.Substring(at + 9).Trim('"');
            foreach (string part in body.Split(boundary))
            {
                int name = part.IndexOf("name=\"");
                int split = part.IndexOf("\r\n\r\n");
                if (name < 0 || split < 0)
                {
                    continue;
                }
                int end = part.IndexOf('"', name + 6);
                args[part.Substring(name + 6, end - name - 6)] = part.Substring(split + 4).TrimEnd('\r', '\n', '-');
            }
        }

        /// <summary>
        /// The server list: one server whose centre address is this stand-in. The feature keys are
        /// the features the platform server answers.
        /// </summary>
        public string ServerList()
        {
            Settings s = world.Settings;
            StringBuilder xml = new StringBuilder();
            xml.Append("<url>");
            xml.AppendFormat("<root><android name=\"{0}\" status=\"0\" showNotice=\"false\" noticeUrl=\"\" isAppleApproval=\"{1}\" ApprovalVersion=\"{2}\">",
                Escape(s.Platform), XmlConvert.ToString(s.AppleApproval), XmlConvert.ToString(s.ApprovalVersion));
            xml.AppendFormat("<url><updateurl>{0}</updateurl><aserver>{1}</aserver><aserverport>{2}</aserverport><contact>{3}</contact></url>",
                UpdateRoot(s.Host, Port), s.Host, world.Ports.Center, Escape(Root() + "contact"));
            xml.Append("<keys ignore=\"false\">1001,1002,1003,1004,1005,2001,2002</keys>");
            xml.Append("</android></root>");
            xml.Append("<Notice><Android login=\"true\" show=\"false\"><title></title><content></content><name></name><date></date></Android></Notice>");
            xml.AppendFormat("<Advertise root=\"{0}\"><Android enable=\"false\"></Android><Windows enable=\"false\"></Windows><iOS enable=\"false\"></iOS></Advertise>", Escape(Root() + "ads/"));
            xml.Append("</url>");
            return xml.ToString();
        }

        private string Root()
        {
            return world.HttpRoot;
        }

        /// <summary>
        /// The hall bundles (named as AssetBundleStr and UIPageBase load them) and, for each game,
        /// the bundles GameAssetItem names.
        /// </summary>
        public static readonly string[] HallBundles =
        {
            "hall/halluiprefab", "hall/hnhall", "hall/hnroom",
            "hall/spritepack1", "hall/spritepack2", "hall/spritepack3", "hall/spritepack4",
            "activity/7dayslogin", "activity/handsel", "activity/rechargebox",
        };

        public HashSet<string> BundleNames()
        {
            HashSet<string> names = new HashSet<string>();
            names.Add(AssetBundleStr.Config);
            names.Add("hall/audioclip");
            names.Add("hall/others");
            names.Add("hall/gameiconbase");
            names.Add("hall/roombase");
            names.UnionWith(HallBundles);
            foreach (GameEntry game in world.Catalog.Games)
            {
                names.Add(AssetBundleStr.GetGameIconBundle(game.NameID));
                names.Add(AssetBundleStr.GetRoomBundle(game.NameID));
                names.Add(AssetBundleStr.GetDeskBundle(game.NameID));
                names.Add(AssetBundleStr.GetGameLoadingIconBundle(game.NameID));
                names.Add(AssetBundleStr.GetGameResourceBundle(game.NameID, 0));
            }
            return names;
        }

        public string VersionFile()
        {
            Settings s = world.Settings;
            StringBuilder xml = new StringBuilder();
            xml.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<VersionManager>");
            xml.AppendFormat("<AppVersion AndroidVersion=\"{0}\" />", XmlConvert.ToString(s.AppVersion));
            xml.AppendFormat("<BundleVersion AndroidVersion=\"{0}\" />", XmlConvert.ToString(s.BundleVersion));
            xml.Append("<UpdateUrl CurrentUrl=\"\" />");
            xml.Append(Item("Config", AssetBundleStr.Config));
            xml.Append(Item("AudioClip", "hall/audioclip"));
            xml.Append(Item("Others", "hall/others"));
            xml.Append(Item("GameIconBasis", "hall/gameiconbase"));
            xml.Append(Item("RoomBasis", "hall/roombase"));
            xml.Append("<VersionItems>");
            foreach (string name in HallBundles)
            {
                xml.Append(Item("VersionItem", name));
            }
            xml.Append("</VersionItems><GameList>");
            foreach (GameEntry game in world.Catalog.Games)
            {
                xml.AppendFormat("<GameAssetItem NameId=\"{0}\" IsSelected=\"true\">", game.NameID);
                xml.Append(Item("GameIcon", AssetBundleStr.GetGameIconBundle(game.NameID)));
                xml.Append(Item("Room", AssetBundleStr.GetRoomBundle(game.NameID)));
                xml.Append(Item("Desk", AssetBundleStr.GetDeskBundle(game.NameID)));
                xml.Append(Item("LoadingIcon", AssetBundleStr.GetGameLoadingIconBundle(game.NameID)));
                xml.Append(Item("GameRes", AssetBundleStr.GetGameResourceBundle(game.NameID, 0)));
                xml.Append("</GameAssetItem>");
            }
            xml.Append("</GameList></VersionManager>");
            return xml.ToString();
        }

        private string Item(string element, string bundle)
        {
            return string.Format("<{0} AssetBundleName=\"{1}\" Version=\"{2}\" WritingFinished=\"true\" />",
                element, Escape(bundle), XmlConvert.ToString(world.Settings.BundleVersion));
        }

        private static string Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>
        /// A blank bundle as the downloader expects it (DownloadThread hands every bundle to
        /// EncryptBundleEditor.DecompressFileLZMA): the LZMA header (5 property bytes, the 8-byte
        /// size) and the compressed stream of no bytes.
        /// </summary>
        private static byte[] BlankBundle()
        {
            MemoryStream compressed = new MemoryStream();
            SharpCompress.Compressors.LZMA.LzmaStream lzma = new SharpCompress.Compressors.LZMA.LzmaStream(new SharpCompress.Compressors.LZMA.LzmaEncoderProperties(), false, compressed);
            byte[] properties = lzma.Properties;
            lzma.Dispose();
            MemoryStream file = new MemoryStream();
            file.Write(properties, 0, 5);
            file.Write(BitConverter.GetBytes(0L), 0, 8);
            byte[] body = compressed.ToArray();
            file.Write(body, 0, body.Length);
            return file.ToArray();
        }

        private static void ReplyText(HttpListenerContext context, string type, string text)
        {
            Reply(context, 200, type + "; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void ReplyJson(HttpListenerContext context, object answer)
        {
            ReplyText(context, "application/json", JsonSerializer.Serialize(answer));
        }

        private static void Reply(HttpListenerContext context, int status, string type, byte[] body)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
