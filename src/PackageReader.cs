/*
 * Base class for messages parsed from a protocol package: ReadFromProtocol wraps the package bytes
 * in a new CustomProtocolReader and passes it to the virtual Read. Subclasses override Read to
 * pull their fields in wire order.
 */
using System;
  using UnityEngine;
  using Tools;

  public class PackageReader
    {
        public PackageReader()
        {
            
        }

        public void ReadFromProtocol(Common.IProtocol package)
        {
            byte[] content = package.GetData();
            CustomProtocolReader reader = new CustomProtocolReader();
            reader.ResponseData = content;
            Read(reader);
        }

        public virtual void Read(CustomProtocolReader reader)
        {
            
        }

        //将结构体中的字符数组转为字符串
        public static string bytes2string(byte[] bs)
        {
            // If the conversion throws, the exception is logged and an empty string is returned.
            string str = string.Empty;
            try
            {
                str = HNNetToolKit.Instance.ByteArrayToString(bs);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                str = string.Empty;
            }

            return str;
        }
    }
