/*
 * Reads a whole file on its own background thread and lets other code poll by path whether it is
 * still reading and how far it has got. A static dictionary, used under a lock, maps each path to
 * its active reader. The thread removes its own entry before calling back, so both the callback
 * and later polls see the read as finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Tools
{
    /// <summary>
    /// 多线程读文件: StartRead reads on a worker thread and calls back there.
    /// </summary>
    public class HNReadFile
    {
        private static readonly Dictionary<string, HNReadFile> reading = new Dictionary<string, HNReadFile>();

        public string path;

        public byte[] data;

        public bool haveError;

        private long length;

        private long read;

        private HNReadFile(string path)
        {
            this.path = path;
        }

        public static HNReadFile StartRead(string path, CallBackArg<HNReadFile> callback)
        {
            HNReadFile file = new HNReadFile(path);
            lock (reading)
            {
                // A second read of the same path replaces the entry; the first reader keeps
                // running and still calls back.
                reading[path] = file;
            }
            Thread thread = new Thread(() =>
            {
                file.Read();
                lock (reading)
                {
                    HNReadFile current;
                    // Removes only its own entry, so an earlier reader that finishes late does not
                    // hide a newer read of the same path.
                    if (reading.TryGetValue(path, out current) && current == file)
                    {
                        reading.Remove(path);
                    }
                }
                if (callback != null)
                {
                    // Runs on the reader thread. When the read failed, data is null and haveError
                    // is true.
                    callback(file);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return file;
        }

        public static bool IsReading(string path)
        {
            lock (reading)
            {
                return reading.ContainsKey(path);
            }
        }

        /// <summary>
        /// 0..1
        /// </summary>
        public static float GetReadProcess(string path)
        {
            HNReadFile file;
            lock (reading)
            {
                if (!reading.TryGetValue(path, out file))
                {
                    // A path that is not in the table counts as done, whether it finished or never
                    // started.
                    return 1f;
                }
            }
            // Interlocked.Read returns a whole 64-bit value while the reader thread is writing it.
            // A length of 0, either not yet known or an empty file, reports 0.
            long total = Interlocked.Read(ref file.length);
            return total <= 0 ? 0f : (float)Interlocked.Read(ref file.read) / total;
        }

        private void Read()
        {
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    Interlocked.Exchange(ref length, stream.Length);
                    byte[] buffer = new byte[stream.Length];
                    int offset = 0;
                    while (offset < buffer.Length)
                    {
                        // Reads at most 64 KiB per step so that progress moves during large files:
                        // 150000 bytes report progress after 65536, 131072 and 150000.
                        int count = stream.Read(buffer, offset, Math.Min(65536, buffer.Length - offset));
                        if (count <= 0)
                        {
                            break;
                        }
                        offset += count;
                        Interlocked.Exchange(ref read, offset);
                    }
                    data = buffer;
                }
            }
            catch (Exception ex)
            {
                HNLogger.ErrorInfo(path + ":" + ex.Message, "HNReadFile", "Read");
                haveError = true;
            }
        }
    }
}
