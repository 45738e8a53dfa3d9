/*
 * A StringWriter that reports the encoding given to its constructor, so XML writers declare it
 * instead of UTF-16.
 */
using System.Text;
using System.IO;

namespace Lantedex.Utils
{
    public sealed class StringWriterWithEncoding : StringWriter
    {
        private readonly Encoding _Encoding;
        public StringWriterWithEncoding(Encoding encoding)
        {
            _Encoding = encoding;
        }
        public override Encoding Encoding
        {
            get { return _Encoding; }
        }
	}
}
