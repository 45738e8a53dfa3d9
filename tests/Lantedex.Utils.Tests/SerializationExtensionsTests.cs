/*
 * Round-trips an Animal through the XML serialization extensions using a string, a file path and
 * an XmlWriter/XmlReader pair. Each test gets its own temporary folder from TempFolder.
 */
using System.IO;
using System.Xml;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class SerializationExtensionsTests : TempFolder
    {
        [Fact]
        public void Serialize_GivesUtf8XmlWithoutSchemaNamespaces()
        {
            var xml = new Animal { Name = "Rex" }.Serialize();
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            // The xsi and xsd namespace declarations must not appear in the output.
            Assert.DoesNotContain("xmlns:xsi", xml);
            Assert.DoesNotContain("xmlns:xsd", xml);
            Assert.Equal("Rex", xml.Deserialize<Animal>().Name);
        }

        [Fact]
        public void Serialize_ToFileAddsXmlExtension()
        {
            // The path has no extension, so the file is written as q.xml.
            new Animal { Name = "Rex" }.Serialize(At("q"));
            Assert.Equal("Rex", At("q.xml").Deserialize<Animal>().Name);

            File.Copy(At("q.xml"), At("q.txt"));
            // The same XML under a .txt name gives null, and so does text that is not XML.
            Assert.Null(At("q.txt").Deserialize<Animal>());
            Assert.Null("plain text".Deserialize<Animal>());
        }

        [Fact]
        public void Serialize_XmlWriterAndReader()
        {
            var text = new StringWriter();
            // Disposing the writer flushes it, so the StringWriter holds the whole document before
            // it is read back.
            using (var writer = XmlWriter.Create(text))
                new Animal { Name = "Rex" }.Serialize(writer);
            using (var reader = XmlReader.Create(new StringReader(text.ToString())))
                Assert.Equal("Rex", reader.Deserialize<Animal>().Name);
        }
    }
}
