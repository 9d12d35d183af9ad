/*
 * Downloads one remote file to a local path on its own background thread, resuming from whatever
 * partial file is already on disk and retrying failed attempts. The constructor starts the thread,
 * whose Run method calls DownTask repeatedly until it succeeds, hits an error that CheckComplete
 * marks as not retryable, is stopped, or runs out of tries. DownTask first asks the server for the
 * file length, compares it with the local length, then requests the remaining bytes with a Range
 * header and appends them. When an AssetBundleName is set, the finished file is LZMA-decompressed
 * in place. Progress, state and the error code are plain fields written by the download thread and
 * polled by other code; StopTask and DestroySelf end the work by clearing ThreadFlag.
 */
using System;
using System.IO;
using System.Net;
using Tools;
using System.Net.Cache;
using System.Threading;

namespace AssetsManager
{
    /// <summary>
    /// CheckComplete reads these codes to decide whether an attempt is retried, and GetErrorTip
    /// turns them into user-facing text.
    /// </summary>
    public enum DownloadErrorCode
    {
        NONE = 0,   //无错误
        CannotConnect = 1,  //连接不成功
        IOException = 2,    //IO操作异常
        OverTime = 3,       //连接超时
        NOTMATCH = 4,       //下载资源与要求长度不匹配
        Unknown = 5,        //无法找到服务器
        DiskFull = 6,       //存储空间不足
        SystemException = 7,
        WebException = 8,   //Web访问异常
        NotFind = 9,        //服务器没有要求的文件
        SizeLEqual = 10,    //比服务器的文件大小小
        DecompressFailed=11, //解压缩失败
        Abort=12,//中断请求
    }

    /// <summary>
    /// Each instance owns exactly one thread, started in the constructor, so creating an instance
    /// starts the download at once.
    /// </summary>
    public class DownloadThread
    {
        private string _filePath;
        private string _url;
        private bool _complete;
        /// <summary>
        /// Ratio of bytes on disk to the server's ContentLength, written by the download thread; 1
        /// means the lengths are equal, and a value above 1 means the file is too long.
        /// </summary>
        private float _progress;
        private bool _hasStarted;
        private bool _hasError;
        public bool IsDecompress;
        public DownloadErrorCode errorCode = DownloadErrorCode.NONE;
        public Exception threadException = null;

        /// <summary>
        /// Number of retries after the first attempt, one second apart, so one instance makes at
        /// most 501 attempts.
        /// </summary>
        private const int TryDownCount = 500;

        /// <summary>
        /// callback的调用返回是在线程内部调用，对上层提供一个线程名的参数，
        /// 但上层使用时尽量避免使用最好使用分线程的回掉，需要操作在主线程的自行处理
        /// </summary>
        private CallBackArg<DownloadThread> callback;
        public string AssetBundleName;
        public Thread downtthread = null;
        /// <summary>
        /// Cleared by StopTask or DestroySelf; DownTask and Run check it between steps and between
        /// chunks, so stopping takes effect at the next check rather than at once.
        /// </summary>
        private bool ThreadFlag = true;
        /// <summary>
        /// When the local file already matches the server length, this forces it to be treated as
        /// mismatched, so CheckComplete deletes it and the next attempt downloads it again from
        /// zero.
        /// </summary>
        private bool reload = false;
        /// <summary>
        /// callback会收到下载线程自己，可以查看有没有异常。
        /// </summary>
        /// <param name="savePath">存储文件地址</param>
        /// <param name="resourceURL">资源下载地址</param>
        /// <param name="call">返回回掉，注意！如果不为空那回掉是在分线程内！</param>
        public DownloadThread(string savePath, string resourceURL, bool needReload,CallBackArg<DownloadThread> call = null,string AssetBundleName=null)
        {
            this.AssetBundleName = AssetBundleName;
            _filePath = savePath;
            _url = resourceURL;
            reload = needReload;
            _complete = false;
            _hasStarted = false;
            _hasError = false;
            callback = call;
            string msg = string.Format("开始下载资源，下载路径：{0},写入地址:{1}", url, filePath);
            HNLogger.Log(msg, "DownloadThread");
            ThreadFlag = true;
            // Run executes on this new thread, so every field write below happens off the caller's
            // thread.
            downtthread = new Thread(new ThreadStart(Run));
            downtthread.Start();
        }
        public string filePath //存储的文件地址
        {
            get { return _filePath; }
        }

        public string url  
        {
            get { return _url; }
        }

        public bool complete   
        {
            get { return _complete; }
        }

        public float progress   
        {
            get { return _progress; }
        }

        public bool hasStarted  
        {
            get { return _hasStarted; }
        }
        public bool hasError   
        {
            get { return _hasError; }
        }

        /// <summary>
        /// Not written by DownTask; GetDownSpeed uses it to keep the byte count from its previous
        /// call.
        /// </summary>
        public long hasDownLenth;

        public long maxLenth;

		/// <summary>
		/// Thread entry point. Example: the first attempt ends with SizeLEqual after 990 of 1000
		/// bytes, so after one second the state is reset and DownTask resumes from byte 990.
		/// </summary>
		void Run()
        {
            int currTryCount = 0;
			DownTask();
            // Because of short-circuiting, CheckComplete, which may delete the file, runs only
            // after a failed attempt while the download has not been stopped.
            while (ThreadFlag && hasError && CheckComplete() && currTryCount < TryDownCount)
			{
				Thread.Sleep(1000);
				// Reset the per-attempt state so anyone polling sees a fresh attempt instead of
				// the previous failure.
				errorCode = DownloadErrorCode.NONE;
				_hasError = false;
				_complete = false;
				_progress = 0;
				_hasStarted = false;
                currTryCount ++;
                string message = string.Format("第{0}次下载{1}", currTryCount,url);
                HNLogger.Log(message, "DownloadThread");
                DownTask();
			}
            OnComplete();
        }

        /// <summary>
        /// Runs once on the download thread after the last attempt. The callback also runs on that
        /// thread and can read errorCode and threadException. DestroySelf clears filePath and url
        /// afterwards, so the callback must read them before it returns.
        /// </summary>
        private void OnComplete()
        {
            Loom.DispatchToMainThread(SetFlag, false, true);
            if (callback != null)
                callback(this);
            else
                HNLogger.Log("callback==null", "DownloadThread", "OnComplete");
            HNLogger.Log(filePath + "：下载完毕");
            DestroySelf();
        }

        private void SetFlag()
        {

        }

        /// <summary>
        /// 检查本次请求的错误是否可以重试，返回true则再次发起下载请求
        /// </summary>
        /// <returns></returns>
        private bool CheckComplete()
        {
            switch (errorCode)
            {
                case DownloadErrorCode.NOTMATCH:
                case DownloadErrorCode.IOException:
                case DownloadErrorCode.DecompressFailed:
                    string msg=string.Format("检测如果发生异常ErrorCode:{0}，并且导致文件损坏，则删掉文件 path:{1}",errorCode,filePath);
                    HNLogger.Log(msg, "DownloadThread", "OnComplete");
                    File.Delete(filePath);
                    return true;
                case DownloadErrorCode.WebException:
                case DownloadErrorCode.SystemException:
                case DownloadErrorCode.SizeLEqual:
                    return true;
                case DownloadErrorCode.CannotConnect:
                case DownloadErrorCode.DiskFull:
                case DownloadErrorCode.NotFind:
                case DownloadErrorCode.Abort:
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Does not interrupt the thread. If the download is unfinished it clears ThreadFlag so the
        /// loops exit at their next check, then drops the thread reference and the stored strings
        /// and callback.
        /// </summary>
        public void DestroySelf()
        {
            if (downtthread != null)
            {
                if (!complete)
                    ThreadFlag = false;
                downtthread = null;
            }
            _filePath = null;
            _url = null;
            callback = null;
             AssetBundleName=null;
        }

        /// <summary>
        /// Estimates the bytes gained since the previous call from maxLenth times progress, so the
        /// figure is per second only if callers poll once a second. Example: maxLenth 1,000,000,
        /// progress 0.5 and a previous sample of 400,000 give a gap of 100,000, shown as "97Kb/s"
        /// after integer division; a gap of 1,572,864 gives "1.5Mb/s". A negative gap shows "0kb/s"
        /// but still updates the sample.
        /// </summary>
        public string GetDownSpeed()
        {
            long temp = (long)(maxLenth * _progress);
            string speed = string.Empty;
            if (temp == hasDownLenth)
            {
                speed = "0kb/s";
            }
            else
            {
                int space = (int)(temp - hasDownLenth);
                if (space < 0)
                {
                    speed = "0kb/s";
                }
                else if (0 < space && space < 1024)
                {
                    speed = space + "b/s";
                }
                else if (space < 1024 * 1024)
                {
                    speed = space / 1024 + "Kb/s";
                }
                else
                {
                    speed=string.Format("{0:0.0Mb/s}",(float)space/(1024*1024));
                }
                hasDownLenth = temp;
            }
            
            return speed;
        }
        /// <summary>
        /// Maps errorCode to a message that ends in a newline; NONE, Unknown and unmapped codes
        /// give an empty string.
        /// </summary>
        public string GetErrorTip()
        {
             string socketErrTips=string.Empty;
             switch (errorCode)
             {
                case DownloadErrorCode.NONE:
                     socketErrTips = string.Empty;
                     break;
                case DownloadErrorCode.CannotConnect://当检测到WebException捕获到CannotConnect
                     socketErrTips = "无法连接到服务器\n";
                     break;
                case DownloadErrorCode.IOException:
                     socketErrTips = "读写文件异常\n";
                     break;
                case DownloadErrorCode.OverTime:
                     socketErrTips = "连接超时\n";
                     break;
                case DownloadErrorCode.NOTMATCH:
                     socketErrTips = "下载的文件不匹配\n";
                     break;
                case DownloadErrorCode.Unknown:
                     socketErrTips = string.Empty;
                     break;
                case DownloadErrorCode.DiskFull:
                     socketErrTips = "存储空间不足\n";
                     break;
                case DownloadErrorCode.SystemException:
                     socketErrTips = "系统发生异常\n";
                     break;
                case DownloadErrorCode.WebException:
                     socketErrTips = "网络访问异常\n";
                     break;
                 case DownloadErrorCode.NotFind:
                     socketErrTips = "服务器文件不存在\n";
                     break;
                case DownloadErrorCode.SizeLEqual:
                     socketErrTips = "与服务器断开连接\n";
                     break;
                 case DownloadErrorCode.DecompressFailed:
                     socketErrTips = "下载的文件解压缩失败\n";
                     break;
                default:
                     socketErrTips = string.Empty;
                     break;
             }
             return socketErrTips;
        }
        /// <summary>
        /// One download attempt. Every path, including the early returns and the catches, ends in
        /// the finally block, which marks the attempt complete and closes the file, the response
        /// stream and the response.
        /// </summary>
        private void DownTask()
        {
            long startPos = 0;
            long lSize = 0;
            FileStream fStream=null;
            Stream strResonse=null;
            HttpWebResponse webResponse=null;
            long serverFileLength = 0;
            try
            {
                if (File.Exists(_filePath))
                {
                    // OpenWrite opens the file at position 0, so the seek by its full length moves
                    // the write position to the end and new bytes are appended.
                    fStream = File.OpenWrite(_filePath);
                    lSize = fStream.Length;
                    fStream.Seek(lSize, SeekOrigin.Current);
                    startPos = fStream.Length;
                }
                else
                {
                    // The folder is taken as everything before the last forward slash, so savePath
                    // is expected to use '/' separators.
                    int pos=_filePath.LastIndexOf("/");
                    string folderPath=_filePath.Substring(0,pos);
                    string filename = _filePath.Substring(pos + 1);
                    if (!Directory.Exists(folderPath))
                    {
                        Directory.CreateDirectory(folderPath);
                    }
                    if (!string.IsNullOrEmpty(AssetBundleName))
                    {
                        // Only reached when no local file exists, that is, when a fresh download
                        // of a named bundle begins.
                        AssetManager.Instance.UpdateLocalVersion(AssetBundleName,false);
                    }
                    fStream = new FileStream(_filePath, FileMode.Create);
                    lSize = 0;
                }

                _hasStarted = true;

                HttpWebRequest webrequest = (HttpWebRequest)WebRequest.Create(url);
                HttpRequestCachePolicy cachePolicy = new HttpRequestCachePolicy(HttpRequestCacheLevel.NoCacheNoStore);
                webrequest.Timeout = 30000;//设置超时为30秒
                webrequest.CachePolicy = cachePolicy;
                // This first request only reads ContentLength; its body is not used.
                webResponse =(HttpWebResponse) webrequest.GetResponse();
                serverFileLength = webResponse.ContentLength;
                maxLenth=serverFileLength;
                // A local file longer than the server file cannot be resumed; NOTMATCH makes Run
                // delete it and retry.
                if (lSize > serverFileLength)
                {
                    _progress = 1;
                    _complete = true;
                    errorCode =DownloadErrorCode.NOTMATCH;
                    _hasError = true;
                    HNLogger.ErrorInfo("发生错误：初始文件长度已大于服务器文件的长度！");
                    return;
                }
                else if (lSize == serverFileLength)
                {
                    if (reload)
                    {
                        _progress = 1;
                        _complete = true;
                        _hasError=true;
                        errorCode = DownloadErrorCode.NOTMATCH;
                    }
                    else
                    {
                        _progress = 1;
                        _complete = true;
                        _hasError = false;
                        errorCode = DownloadErrorCode.NONE;
                    }
                    HNLogger.ErrorInfo("初始文件长度已与服务器文件的长度相等！但这仍可能是个错误文件！！");
                    return;
                }
                _progress = (float)((double)lSize / serverFileLength);
                // Close the length probe before opening the second request, which carries the
                // Range.
                webResponse.Close();



                webrequest = (HttpWebRequest)WebRequest.Create(url);
                webrequest.Timeout = 60000;
                webrequest.CachePolicy = cachePolicy;
                // Asks the server only for the bytes from lSize onward, which line up with the
                // append position set by the seek above.
                if (lSize > 0)
                    webrequest.AddRange((int)lSize);

                // Checked both before and after the blocking GetResponse so a stop request made
                // meanwhile skips the transfer.
                if (!ThreadFlag)
                {
                    errorCode = DownloadErrorCode.Abort;
                    _hasError = true;
                    return;
                }
                webResponse = (HttpWebResponse)webrequest.GetResponse();
                strResonse = webResponse.GetResponseStream();
                if (!ThreadFlag)
                {
                    errorCode = DownloadErrorCode.Abort;
                    _hasError = true;
                    return;
                }
                //write bytes
                int maxSize = 10240;

                byte[] bytes = new byte[maxSize];
                int size = 0;
                size = strResonse.Read(bytes, 0, maxSize);
                // Ends when Read returns 0 at the end of the stream or when a stop is requested; a
                // stop mid-stream leaves progress below 1 and is reported as SizeLEqual.
                while (size > 0 && ThreadFlag)
                {
                    fStream.Write(bytes, 0, size);
                    lSize += size;
                    _progress = (float)((double)lSize / serverFileLength);
                    size = strResonse.Read(bytes, 0, maxSize);
                }
                bytes = null;
                // Example: 990 bytes on disk against a ContentLength of 1000 gives 0.99, reported
                // as SizeLEqual and retried by resuming; 1010 bytes gives 1.01, reported as
                // NOTMATCH, deleted and retried.
                if (_progress < 1)
                {
                    errorCode = DownloadErrorCode.SizeLEqual;
                    _hasError = true;
                    HNLogger.ErrorInfo("下载错误：文件下载流已经读完数据，但是下载的文件长度小于服务器，这可能是由于本地网络突然中断导致！！");
                }
                else if (_progress > 1)
                {
                    errorCode = DownloadErrorCode.NOTMATCH;
                    _hasError = true;
                    HNLogger.ErrorInfo("下载错误：文件下载流已经读完数据，但是下载的文件长度大于服务器，这已经是个错误文件！！");
                }
                if (!hasError)//下载成功后处理AB文件的解压缩
                {
                    if (!string.IsNullOrEmpty(AssetBundleName))
                    {
                        IsDecompress = true;
                        HNLogger.Log("解压下载的文件:" + filePath, "DownloadThread");
                        // The stream is flushed and closed so every byte is on disk before the
                        // file at filePath is decompressed; setting it to null stops the finally
                        // block from closing it again.
                        if (fStream != null)
                        {
                            fStream.Flush();
                            fStream.Close();
                            fStream = null;
                        }
                        bool isSuccess=EncryptBundleEditor.DecompressFileLZMA(filePath);
                        if (!isSuccess)
                        {
                            errorCode = DownloadErrorCode.DecompressFailed;
                            _hasError = true;
                            HNLogger.Log("下载错误：文件下载完毕，但是下载的文件解压缩失败！！");
                        }
                        IsDecompress = false;
                    }
                }
                HNLogger.Log("下载线程正常执行完毕:" + filePath, "DownloadThread");
            }
            catch (WebException webEx)
            {
                threadException = webEx;
                errorCode =DownloadErrorCode.WebException;
                _hasError = true;
                HNLogger.ErrorInfo(webEx.ToString());
                HNLogger.ErrorInfo("webEx.Status = " + webEx.Status);
                // A 404 becomes NotFind, which is not retried; other protocol errors stay
                // WebException and are retried. The error response is closed here because the
                // finally block only knows about the normal response.
                if (webEx.Status == WebExceptionStatus.ProtocolError)
                {
                    if ((int)((HttpWebResponse)webEx.Response).StatusCode == 404)
                    {
                        errorCode = DownloadErrorCode.NotFind;
                    }
                    HNLogger.ErrorInfo("response.StatusCode = " + ((HttpWebResponse)webEx.Response).StatusCode);
                    HNLogger.ErrorInfo("response.StatusDescription = " + ((HttpWebResponse)webEx.Response).StatusDescription);
                    ((HttpWebResponse)webEx.Response).Close();
                }
                return;
            }
            catch (IOException exIO)
            {
                threadException = exIO;
                errorCode =DownloadErrorCode.IOException;
                _hasError = true;
                HNLogger.ErrorInfo(exIO.ToString());
                return;
            }
            catch (ThreadAbortException TA)
            {
                threadException = TA;
                errorCode=DownloadErrorCode.Abort;
                _hasError = true;
                HNLogger.Log("捕获到强行停止线程请求异常,资源下载结束");
                HNLogger.ErrorInfo(TA.ToString());
                return;
            }
            catch (Exception ex)
            {
                threadException = ex;
                errorCode =DownloadErrorCode.SystemException;
                _hasError = true;
                HNLogger.ErrorInfo(ex.ToString());
                return;
            }
            finally
            {
                // Set on every outcome, so complete means only that the attempt has finished;
                // hasError tells whether it succeeded.
                _complete = true;
                if (fStream != null)
                {
                    fStream.Flush();
                    fStream.Close();
                    fStream.Dispose();
                    fStream = null;
                }
                if (strResonse != null)
                {
                    strResonse.Flush();
                    strResonse.Close();
                    strResonse.Dispose();
                    strResonse = null;
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                    webResponse = null;
                }
            }
        }

        //外部强行停止下载线程的公共方法
        public void StopTask()
        {
            ThreadFlag = false;
        }
    }
}
