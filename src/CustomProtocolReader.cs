/*
 * Reads typed values one after another from a byte buffer that is assigned through ResponseData.
 * One cursor is shared by all reads, and each read moves it forward by the number of bytes it
 * used. The integer reads take fixed-size slices through ReadBytes and decode them as
 * little-endian on any host. ReadStruct and ReadStructArray marshal sequential-layout types
 * straight out of the buffer through unmanaged memory. Running short of data does not throw in the
 * primitive reads: they give back 0 or null instead, so callers must assign the buffer first and
 * read fields in exact wire order.
 */
using System;
using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using UnityEngine;
    public class CustomProtocolReader
    {
        /// <summary>
        /// The payload being parsed. It is null until ResponseData is assigned, and while it is
        /// null every primitive read returns its empty value.
        /// </summary>
        private byte[] _ResponseData;
        /// <summary>
        /// Offset of the next unread byte, from 0 up to the buffer length.
        /// </summary>
        private int _CurrentReadIndex;
        public CustomProtocolReader() { }

        public byte[] ResponseData
        {
            set
            {
                // The cursor is reset to 0 so one reader can be reused for a new payload.
                _CurrentReadIndex = 0;
                _ResponseData = value;
            }
        }

        public byte ReadByte()
        {
            // At the end of the data this returns 0 without moving the cursor, so a missing byte
            // looks the same as a real zero byte.
            if (_ResponseData != null && _CurrentReadIndex <= _ResponseData.Length - 1)
            {
                byte temp = _ResponseData[_CurrentReadIndex];
                _CurrentReadIndex += 1;
                return temp;
            }

            return 0;
        }

        public byte[] ReadBytes(int len)
        {
            // The length is checked against the bytes that remain. With a 10-byte buffer and the
            // cursor at 7, ReadBytes(3) succeeds, while ReadBytes(4) returns null and leaves the
            // cursor at 7.
            if (_ResponseData != null && len <= _ResponseData.Length - _CurrentReadIndex)
            {
                byte[] tmep = new byte[len];
                Buffer.BlockCopy(_ResponseData,_CurrentReadIndex,tmep,0,len);
                _CurrentReadIndex += len;
                return tmep;
            }

            return null;
        }

        public short ReadInt16()
        {
            // The bytes are treated as little-endian. BitConverter uses host order, so they are
            // reversed only on a big-endian host. For example, 0x01 0x00 gives 1, and too few
            // bytes give 0.
            byte[] temp = ReadBytes(2);
            if (temp != null)
            {
                bool b = BitConverter.IsLittleEndian;
                if (!b)
                {
                    Array.Reverse(temp);
                }

                return BitConverter.ToInt16(temp, 0);
            }

            return 0;
        }

        public int ReadInt32()
        {
            // Uses the same little-endian decoding over four bytes, so 0x00 0x01 0x00 0x00 gives
            // 256.
            byte[] temp = ReadBytes(4);
            if (temp != null)
            {
                bool b = BitConverter.IsLittleEndian;
                if (!b)
                {
                    Array.Reverse(temp);
                }

                return BitConverter.ToInt32(temp, 0);
            }

            return 0;
        }

        public Int64 ReadInt64()
        {
            byte[] temp = ReadBytes(8);
            if (temp != null)
            {
                bool b = BitConverter.IsLittleEndian;
                if (!b)
                {
                    Array.Reverse(temp);
                }

                return BitConverter.ToInt64(temp, 0);
            }

            return 0;
        }

        public string ReadString()
        {
            return string.Empty;
        }

        public bool ReadStruct<T>(ref T o)
        {
            // The size comes from the runtime type of o, so o must already be a non-null instance;
            // ReadStructArray creates one for this reason.
            Type tType = o.GetType();
            int nSize = 0;
            nSize = Marshal.SizeOf(tType);
            // Unmanaged scratch memory that receives the copied bytes before PtrToStructure builds
            // the object. It is freed on both the success path and the exception path.
            IntPtr stTmpPtr = Marshal.AllocHGlobal(nSize);
            try
            {
                if (nSize <= _ResponseData.Length - _CurrentReadIndex)
                {
                    Marshal.Copy(_ResponseData, _CurrentReadIndex, stTmpPtr, nSize);
                    // o is replaced by the newly marshalled object, and the cursor moves only
                    // after that succeeds.
                    o = (T)Marshal.PtrToStructure(stTmpPtr, tType);
                    _CurrentReadIndex += nSize;
                }
            }
            catch (Exception e)
            {
                string strError = string.Format("bytes Length:{0},strcutType:{1} Struct Size:{2}",
                    _ResponseData.Length, tType.ToString(), nSize);
                Debug.LogException(e);
                Marshal.FreeHGlobal(stTmpPtr);
                return false;
            }

            Marshal.FreeHGlobal(stTmpPtr);

            return true;
        }

        public List<T> ReadStructArray<T>(int count, Type objType) where T : new()
        {
            try
            {
                int nSize = Marshal.SizeOf(objType);
                // The long cast keeps size times count from overflowing int. With a 53-byte
                // layout, count 3 needs at least 159 remaining bytes. If no buffer was set, this
                // line throws, the catch logs it, and the method returns null.
                if (count >= 0 && (long)nSize * count <= _ResponseData.Length - _CurrentReadIndex)
                {
                    List<T> resultList = new List<T>(count);
                    for (int i = 0; i < count; ++i)
                    {
                        var o = default(T);
                        // A reference-type T has a null default, so a new instance is built for
                        // ReadStruct to take its type from; a value-type T keeps its default.
                        if (o != null)
                        {
                            o = default(T);
                        }
                        else
                        {
                            o = new T();
                        }

                        if (!ReadStruct<T>(ref o))
                        {
                            // A failed element read ends the loop, so the list can hold fewer than
                            // count items.
                            break;
                        }

                        resultList.Add(o);
                    }

                    return resultList;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }


            return null;
        }
    }
