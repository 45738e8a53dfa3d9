/*
 * XML serialization helpers built on XmlSerializer: an object can be written to a string, a file
 * or an XmlWriter, and read back from XML text, a file path or an XmlReader. Every call creates a
 * new serializer for the type. Unless the caller supplies namespaces, it uses ones that leave out
 * the default xsi and xsd declarations.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace Lantedex.Utils
{
    public static class SerializationExtensions
    {
        public const string XML_EXT = ".xml";
        public static XmlSerializerNamespaces Namespaces
        {
            get
            {
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps XmlSerializer from adding
                // xmlns:xsi and xmlns:xsd to the root element.
                namespaces.Add("", "");
                return namespaces;
            }
        }
        public static XmlSerializer Serializer<TItem>()
        {
            return new XmlSerializer(typeof(TItem));
        }
        public static string Serialize<TItem>(this TItem item, XmlSerializerNamespaces namespaces = null)
        {
            string xml = null;
            // A plain StringWriter reports UTF-16, which the XML declaration would then state;
            // this writer makes it say utf-8.
            using (StringWriterWithEncoding writer = new StringWriterWithEncoding(Encoding.UTF8))
            {
                Serializer<TItem>().Serialize(writer, item, namespaces == null ? Namespaces : namespaces);
                xml = writer.ToString();
            }
            return xml;
        }
        public static void Serialize<TItem>(this TItem item, string file, XmlSerializerNamespaces namespaces = null)
        {
            if (!file.IsNullOrEmpty())
            {
                // For example, "data" becomes "data.xml" and "data.txt" becomes "data.txt.xml"; an
                // existing file is overwritten.
                if (!file.HasExt(XML_EXT))
                    file += XML_EXT;

                using (StreamWriter writer = new StreamWriter(file))
                {
                    Serializer<TItem>().Serialize(writer, item, namespaces == null ? Namespaces : namespaces);
                }
            }
        }
        public static void Serialize<TItem>(this TItem item, XmlWriter writer, XmlSerializerNamespaces namespaces = null)
        {
            Serializer<TItem>().Serialize(writer, item, namespaces == null ? Namespaces : namespaces);
        }
        public static TItem Deserialize<TItem>(this string xmlOrFile)
        {
            TItem deser = default(TItem);
            if (!xmlOrFile.IsNullOrEmpty())
            {
                // Any '<' marks the input as XML text; otherwise it must be an existing file whose
                // name ends exactly in ".xml", and anything else gives default(TItem).
                if (xmlOrFile.Contains('<'))
                {
                    using (StringReader reader = new StringReader(xmlOrFile))
                    {
                        deser = (TItem)Serializer<TItem>().Deserialize(reader);
                    }
                }
                else if (
                    xmlOrFile.FileExists() &&
                    Path.GetExtension(xmlOrFile) == XML_EXT
                )
                {
                    using (StreamReader reader = new StreamReader(xmlOrFile))
                    {
                        deser = (TItem)Serializer<TItem>().Deserialize(reader);
                    }
                }
            }
            return deser;
        }
        public static TItem Deserialize<TItem>(this XmlReader reader)
        {
            return (TItem)Serializer<TItem>().Deserialize(reader);
        }
	}
}
