/*
 * Converts between byte buffers and fixed-layout types through Marshal, and between text and
 * zero-ended GB2312 byte arrays. Reading copies the bytes into a zero-padded block in unmanaged
 * memory and marshals a new object out of it. Writing first walks the object by reflection so that
 * every fixed-size array matches its declared length, then marshals it into a buffer of the type's
 * size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Tools
{
    /// <summary>
    /// 网络数据工具: packet payloads are [StructLayout(Sequential, Pack=1)] structs or classes
    /// marshalled to and from bytes; strings travel as GB2312 in fixed sbyte/byte arrays ending
    /// with 0.
    /// </summary>
    public class HNNetToolKit : HNSingleton<HNNetToolKit>
    {
        private static readonly Encoding gb2312;

        static HNNetToolKit()
        {
            // GB2312 is a code-page encoding, and registering the provider lets GetEncoding find
            // it on runtimes that ship only the Unicode encodings. Doing this in the static
            // constructor makes it happen once, before any member uses gb2312.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            gb2312 = Encoding.GetEncoding("GB2312");
        }

        public Encoding Gb2312
        {
            get { return gb2312; }
        }

        public int ObjectSize(Type type)
        {
            // This is the unmanaged size, which counts the layout's packing and fixed arrays, not
            // the managed object's size.
            return Marshal.SizeOf(type);
        }

        /// <summary>
        /// 数据长度是否与结构体大小一致
        /// </summary>
        public bool AssertSize(int size, Type type)
        {
            // Only logs the mismatch and reports it, leaving the caller to decide whether to skip
            // the read.
            int objectSize = ObjectSize(type);
            if (size != objectSize)
            {
                HNLogger.ErrorInfo(string.Format("size error: {0} needs {1} bytes, got {2}", type.Name, objectSize, size), "HNNetToolKit", "AssertSize");
                return false;
            }
            return true;
        }

        public object BytesToStruct(byte[] bytes, Type type)
        {
            return BytesToStruct(bytes, 0, type);
        }

        /// <summary>
        /// Reads one type from bytes at offset; missing trailing bytes read as 0.
        /// </summary>
        public object BytesToStruct(byte[] bytes, int offset, Type type)
        {
            int size = ObjectSize(type);
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                byte[] block = new byte[size];
                // Missing input never throws: a null array, or an offset at or past the end,
                // yields an all-zero block. Example: a size of 8 with 5 bytes at offset 2 copies 3
                // bytes, and the last 5 stay 0.
                if (bytes != null && offset < bytes.Length)
                {
                    Array.Copy(bytes, offset, block, 0, Math.Min(size, bytes.Length - offset));
                }
                Marshal.Copy(block, 0, buffer, size);
                // Builds a new object from the unmanaged copy; the finally block frees the buffer
                // even if this throws.
                return Marshal.PtrToStructure(buffer, type);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        public List<object> BytesToStructArray(byte[] bytes, Type type)
        {
            List<object> list = new List<object>();
            int size = ObjectSize(type);
            if (bytes == null || size <= 0)
            {
                return list;
            }
            // Integer division drops a partial trailing record: 10 bytes of a 4-byte type give 2
            // items, and the last 2 bytes are ignored.
            int count = bytes.Length / size;
            for (int i = 0; i < count; i++)
            {
                list.Add(BytesToStruct(bytes, i * size, type));
            }
            return list;
        }

        /// <summary>
        /// 结构体转字节. Fixed arrays (ByValArray) shorter or longer than their declared size, or
        /// null, are fitted to it first.
        /// </summary>
        public byte[] StructToBytes(object structobj)
        {
            if (structobj == null)
            {
                return new byte[0];
            }
            // Marshal rejects a ByValArray field whose array length differs from SizeConst, so the
            // arrays are fitted before the object is sized and copied.
            FitArrays(structobj);
            int size = Marshal.SizeOf(structobj.GetType());
            byte[] bytes = new byte[size];
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                // false because the buffer is freshly allocated and holds no earlier structure
                // whose references would need freeing.
                Marshal.StructureToPtr(structobj, buffer, false);
                Marshal.Copy(buffer, bytes, 0, size);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            return bytes;
        }

        private static void FitArrays(object obj)
        {
            Type type = obj.GetType();
            if (type.IsPrimitive || type.IsEnum || obj is string)
            {
                return;
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type fieldType = field.FieldType;
                MarshalAsAttribute marshalAs = field.GetCustomAttribute<MarshalAsAttribute>();
                // Only fields marshalled inline as fixed arrays need fitting; other arrays are
                // left as they are.
                if (fieldType.IsArray && marshalAs != null && marshalAs.Value == UnmanagedType.ByValArray)
                {
                    Type elementType = fieldType.GetElementType();
                    Array array = (Array)field.GetValue(obj);
                    int length = marshalAs.SizeConst;
                    // Example: with SizeConst 4, {1,2} becomes {1,2,0,0}, six items keep the first
                    // four, and null becomes four default items.
                    if (array == null || array.Length != length)
                    {
                        Array fitted = Array.CreateInstance(elementType, length);
                        if (array != null)
                        {
                            Array.Copy(array, fitted, Math.Min(length, array.Length));
                        }
                        array = fitted;
                        field.SetValue(obj, array);
                    }
                    // Struct or class elements can hold fixed arrays of their own, so each one is
                    // fitted. A null class element is first created when its type has a public
                    // parameterless constructor.
                    if (!elementType.IsPrimitive && !elementType.IsEnum)
                    {
                        for (int i = 0; i < array.Length; i++)
                        {
                            object item = array.GetValue(i);
                            if (item == null && !elementType.IsAbstract && elementType.GetConstructor(Type.EmptyTypes) != null)
                            {
                                item = Activator.CreateInstance(elementType);
                            }
                            if (item != null)
                            {
                                FitArrays(item);
                                // The write-back matters for struct elements, because GetValue
                                // returned a boxed copy and the recursion changed that copy.
                                array.SetValue(item, i);
                            }
                        }
                    }
                }
                else if (!fieldType.IsPrimitive && !fieldType.IsEnum && fieldType != typeof(string) && !fieldType.IsArray && !fieldType.IsPointer)
                {
                    object value = field.GetValue(obj);
                    // A null nested class field gets a new instance so it can be fitted and
                    // marshalled. For a struct field, the recursion works on a boxed copy, which
                    // SetValue then stores back into obj.
                    if (value == null && fieldType.IsClass && fieldType.GetConstructor(Type.EmptyTypes) != null)
                    {
                        value = Activator.CreateInstance(fieldType);
                    }
                    if (value != null)
                    {
                        FitArrays(value);
                        field.SetValue(obj, value);
                    }
                }
            }
        }

        /// <summary>
        /// GB2312 字节转字符串 (stops at the first 0)
        /// </summary>
        public string SbyteArrayToString(sbyte[] data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            // The runtime lets an sbyte array be viewed as a byte array through an Array cast, so
            // no copy is made before decoding.
            return ByteArrayToString((byte[])(Array)data);
        }

        public string ByteArrayToString(byte[] data)
        {
            if (data == null)
            {
                return string.Empty;
            }
            // Decoding stops at the first 0, so {0x41,0x42,0,0x43} gives "AB". With no 0, the
            // whole array is used.
            int length = Array.IndexOf<byte>(data, 0);
            if (length < 0)
            {
                length = data.Length;
            }
            return gb2312.GetString(data, 0, length);
        }

        /// <summary>
        /// 字符串转 GB2312 字节, ending with 0
        /// </summary>
        public sbyte[] StringToSbyteArray(string text)
        {
            byte[] bytes = gb2312.GetBytes(text ?? string.Empty);
            // The extra element stays 0 and serves as the terminator that ByteArrayToString looks
            // for.
            sbyte[] result = new sbyte[bytes.Length + 1];
            Buffer.BlockCopy(bytes, 0, result, 0, bytes.Length);
            return result;
        }

        public byte[] SbyteToByte(sbyte[] data)
        {
            if (data == null)
            {
                return null;
            }
            byte[] result = new byte[data.Length];
            // BlockCopy copies raw bytes, so each value keeps its bit pattern: -1 becomes 255.
            Buffer.BlockCopy(data, 0, result, 0, data.Length);
            return result;
        }

        /// <summary>
        /// Copies src into dst as far as both reach.
        /// </summary>
        public void memcpy<T>(T[] dst, T[] src)
        {
            memcpy((Array)dst, (Array)src);
        }

        public void memcpy(Array dst, Array src)
        {
            if (dst == null || src == null)
            {
                return;
            }
            // Copies the shorter length, so extra dst items keep their values and extra src items
            // are dropped. A null array makes it do nothing.
            Array.Copy(src, dst, Math.Min(dst.Length, src.Length));
        }

        public void memset<T>(T[] data)
        {
            if (data != null)
            {
                Array.Clear(data, 0, data.Length);
            }
        }

        public string Print<T>(IEnumerable<T> list)
        {
            if (list == null)
            {
                return "null";
            }
            // Joins the items' ToString with commas, as in [1,2,3]; an empty list gives [].
            StringBuilder builder = new StringBuilder("[");
            bool first = true;
            foreach (T item in list)
            {
                if (!first)
                {
                    builder.Append(",");
                }
                builder.Append(item);
                first = false;
            }
            builder.Append("]");
            return builder.ToString();
        }

        /// <summary>
        /// Turns the escaped line breaks of a server text ("\n" written as two characters) into
        /// real ones.
        /// </summary>
        public string SliptString(string text)
        {
            if (text == null)
            {
                return string.Empty;
            }
            return text.Replace("\\n", "\n");
        }
    }
}
