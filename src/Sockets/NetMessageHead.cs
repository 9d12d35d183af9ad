using System;
using System.Collections.Generic;

namespace Sockets
{
    /// <summary>
    /// 消息包格式 (chosen here; the tree does not hold it). A packet is a 20-byte header of five
    /// little-endian uint32 followed by the payload:
    ///   0  uMessageSize  whole packet size, header included (20 = header only)
    ///   4  bMainID
    ///   8  bAssistantID
    ///  12  bHandleCode
    ///  16  bReserve      client packets: the check code from the (1,3) handshake (0 before
    ///                    it); server packets: 0
    /// The client (HNSocketTemplate) and the servers stand-in both frame packets with
    /// NetMessageHead.Build and split a byte stream with PackageSplitter.
    /// </summary>
    public struct NetMessageHead
    {
        public const int HeadSize = 20;

        /// <summary>
        /// Larger sizes are taken as a broken stream.
        /// </summary>
        public const int MaxPackageSize = 64 * 1024 * 1024;

        public uint uMessageSize;
        public uint bMainID;
        public uint bAssistantID;
        public uint bHandleCode;
        public uint bReserve;

        public static byte[] Build(uint mainID, uint assID, uint handleCode, byte[] payload)
        {
            return Build(mainID, assID, handleCode, payload, 0u);
        }

        public static byte[] Build(uint mainID, uint assID, uint handleCode, byte[] payload, uint reserve)
        {
            int payloadSize = payload == null ? 0 : payload.Length;
            byte[] package = new byte[HeadSize + payloadSize];
            Write(package, 0, (uint)package.Length);
            Write(package, 4, mainID);
            Write(package, 8, assID);
            Write(package, 12, handleCode);
            Write(package, 16, reserve);
            if (payloadSize > 0)
            {
                Buffer.BlockCopy(payload, 0, package, HeadSize, payloadSize);
            }
            return package;
        }

        /// <summary>
        /// Reads a header at offset; false when fewer than 20 bytes are there.
        /// </summary>
        public static bool TryRead(byte[] buffer, int offset, int count, out NetMessageHead head)
        {
            head = new NetMessageHead();
            if (buffer == null || count < HeadSize)
            {
                return false;
            }
            head.uMessageSize = Read(buffer, offset);
            head.bMainID = Read(buffer, offset + 4);
            head.bAssistantID = Read(buffer, offset + 8);
            head.bHandleCode = Read(buffer, offset + 12);
            head.bReserve = Read(buffer, offset + 16);
            return true;
        }

        private static void Write(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)value;
            buffer[offset + 1] = (byte)(value >> 8);
            buffer[offset + 2] = (byte)(value >> 16);
            buffer[offset + 3] = (byte)(value >> 24);
        }

        private static uint Read(byte[] buffer, int offset)
        {
            return (uint)(buffer[offset] | (buffer[offset + 1] << 8) | (buffer[offset + 2] << 16) | (buffer[offset + 3] << 24));
        }
    }

    /// <summary>
    /// 收到的消息包
    /// </summary>
    public class NetPackage : Common.IProtocol
    {
        private readonly byte[] package;

        private readonly NetMessageHead head;

        public NetPackage(byte[] package)
        {
            this.package = package;
            NetMessageHead.TryRead(package, 0, package.Length, out head);
        }

        public NetPackage(uint mainID, uint assID, uint handleCode, byte[] payload)
            : this(NetMessageHead.Build(mainID, assID, handleCode, payload))
        {
        }

        public uint MainID { get { return head.bMainID; } }

        public uint AssID { get { return head.bAssistantID; } }

        public uint HandleCode { get { return head.bHandleCode; } }

        public byte[] GetData()
        {
            byte[] data = new byte[GetDataSize()];
            Buffer.BlockCopy(package, NetMessageHead.HeadSize, data, 0, data.Length);
            return data;
        }

        public int GetDataSize()
        {
            return package.Length - NetMessageHead.HeadSize;
        }

        public byte[] Getpackage()
        {
            return package;
        }

        public override string ToString()
        {
            return string.Format("[{0},{1}] handle:{2} size:{3}", MainID, AssID, HandleCode, GetDataSize());
        }
    }

    /// <summary>
    /// 拆包: collects the bytes read from a stream and hands back the whole packets.
    /// </summary>
    public class PackageSplitter
    {
        private byte[] buffer = new byte[8192];

        private int count;

        /// <summary>
        /// Adds data and returns the packets it completes. Throws InvalidOperationException on a
        /// size below 20 or above MaxPackageSize (the stream cannot be resynchronised).
        /// </summary>
        public List<NetPackage> Feed(byte[] data, int offset, int length)
        {
            if (count + length > buffer.Length)
            {
                Array.Resize(ref buffer, Math.Max(buffer.Length * 2, count + length));
            }
            Buffer.BlockCopy(data, offset, buffer, count, length);
            count += length;

            List<NetPackage> packages = new List<NetPackage>();
            int start = 0;
            NetMessageHead head;
            while (NetMessageHead.TryRead(buffer, start, count - start, out head))
            {
                if (head.uMessageSize < NetMessageHead.HeadSize || head.uMessageSize > NetMessageHead.MaxPackageSize)
                {
                    throw new InvalidOperationException("bad package size " + head.uMessageSize);
                }
                int size = (int)head.uMessageSize;
                if (count - start < size)
                {
                    break;
                }
                byte[] package = new byte[size];
                Buffer.BlockCopy(buffer, start, package, 0, size);
                packages.Add(new NetPackage(package));
                start += size;
            }
            if (start > 0)
            {
                Buffer.BlockCopy(buffer, start, buffer, 0, count - start);
                count -= start;
            }
            return packages;
        }

        public void Reset()
        {
            count = 0;
        }
    }
}
