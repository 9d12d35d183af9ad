/*
 * Turns objects into XML text and back with XmlSerializer, reading files as UTF-8.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Tools
{
    /// <summary>
    /// XML 序列化
    /// </summary>
    public class HNXmlHelper
    {
        public static T XmlDeserialize<T>(string xml)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (StringReader reader = new StringReader(xml))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        public static T ReadXML<T>(string path)
        {
            return XmlDeserialize<T>(File.ReadAllText(path, Encoding.UTF8));
        }

        /// <summary>
        /// indent: one element a line
        /// </summary>
        public static string SerializeToXmlStr(object obj, bool indent)
        {
            // Uses the runtime type, so a derived object is written with its own public fields and
            // properties.
            XmlSerializer serializer = new XmlSerializer(obj.GetType());
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = indent;
            // Without a byte order mark, the returned string does not start with an invisible BOM
            // character.
            settings.Encoding = new UTF8Encoding(false);
            using (MemoryStream stream = new MemoryStream())
            {
                // The writer is disposed before ToArray so that all of its buffered output is
                // flushed into the stream.
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    serializer.Serialize(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }
    }
}
