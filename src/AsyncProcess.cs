//
// AsyncProcess:
//
//      This is a utility class that helps to simplify the writing
//      of asynchronous processes. It wraps the System.Diagnostics.Process
//
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Text;

namespace Lantedex.Utils
{
    /// <summary>
    /// Streams redirected stdout and stderr to callbacks as text chunks, using chained asynchronous
    /// reads.
    /// </summary>
    public class AsyncProcess : Process
    {
        public AsyncProcess()
        {
            _AsyncCallback = new AsyncCallback(ReadCompleted);
        }

        /// <summary>
        /// Gives back the process even when Start returned false, so callers cannot tell from this
        /// call whether it started.
        /// </summary>
        public static AsyncProcess Start(
            AsyncProcessStartInfo inAsyncProcessStartInfo)
        {

            AsyncProcess asyncProcess = new AsyncProcess();
            asyncProcess.StartInfo = inAsyncProcessStartInfo;
            asyncProcess.Start();
            return asyncProcess;
        }
        /// <summary>
        /// The getter builds a new wrapper on every call, so changing the returned object does not
        /// reach the process until it is assigned back.
        /// </summary>
        public new AsyncProcessStartInfo StartInfo
        {
            get
            {
                AsyncProcessStartInfo asyncProcessStartInfo =
                    AsyncProcessStartInfo.Wrap(base.StartInfo);

                asyncProcessStartInfo.StdOut = StdOut;
                asyncProcessStartInfo.StdErr = StdErr;

                return asyncProcessStartInfo;
            }
            set
            {
                base.StartInfo = AsyncProcessStartInfo.UnWrap(value);
                StdOut = value.StdOut;
                StdErr = value.StdErr;
            }
        }
        /// <summary>
        /// Both callbacks must be set, and the start info must redirect stdout and stderr, or
        /// StandardOutput throws. Any exception is written to the console and reported as false.
        /// </summary>
        public new bool Start()
        {
            if (StdOut == null || StdErr == null)
                return false;

            bool started = false;

            try
            {
                if (base.Start())
                {
                    this.KickoffAsyncReading(this.StandardOutput.BaseStream, StdOut);
                    this.KickoffAsyncReading(this.StandardError.BaseStream, StdErr);
                    started = true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }

            return started;
        }
        public Action<string> StdOut { get; set; }
        public Action<string> StdErr { get; set; }
        public StreamWriter StdIn
        {
            get
            {
                return this.StandardInput;
            }
        }
        private AsyncCallback _AsyncCallback;
        #region Handling redirected StandardOutput and StandardError streams

        public class StreamState
        {
            public const int DefaultBufferSize = 2048;

            public Stream Stream;
            public byte[] Buffer;
            public Action<string> Callback;
            public Decoder Decoder = Encoding.UTF8.GetDecoder();
            public char[] Chars = new char[Encoding.UTF8.GetMaxCharCount(DefaultBufferSize)];

            public StreamState(Stream stream, Action<string> callback)
            {
                Buffer = new byte[DefaultBufferSize];
                Stream = stream;
                Callback = callback;
            }
        }

        #endregion
        /// <summary>
        /// A read of zero bytes means the stream has ended, and the read chain stops there. The
        /// chunks are decoded as UTF-8, keeping a character split between two chunks whole.
        /// </summary>
        private void ReadCompleted(IAsyncResult asyncResult)
        {
            var streamState = (StreamState)asyncResult.AsyncState;
            int bytesRead;
            try
            {
                bytesRead = streamState.Stream.EndRead(asyncResult);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }

            if (bytesRead > 0)
            {
                if (streamState.Callback != null)
                    streamState.Callback(new string(streamState.Chars, 0, streamState.Decoder.GetChars(streamState.Buffer, 0, bytesRead, streamState.Chars, 0)));

                // HACK: Seriously.  Dunno why, but if I don't put this sleep here the thread is too quick for the encoder/decoder
                //       on the other end, and some of the output looks like "?V?c?l?o?c?i?t?y?:? ?5".  Once in a while, of course.
                Thread.Sleep(20);
                // Reuses the same buffer, which is safe only because the callback has already
                // taken its string.
                streamState.Stream.BeginRead(streamState.Buffer, 0, streamState.Buffer.Length, _AsyncCallback, streamState);
            }
        }

        private void KickoffAsyncReading(Stream stream, Action<string> callback)
        {
            var streamState = new StreamState(stream, callback);

            // HACK: Seriously.  Dunno why, but if I don't put this sleep here the thread is too quick for the encoder/decoder
            //       on the other end, and some of the output looks like "?V?c?l?o?c?i?t?y?:? ?5".  Once in a while, of course.
            Thread.Sleep(20);
            stream.BeginRead(streamState.Buffer, 0, streamState.Buffer.Length, _AsyncCallback, streamState);
        }
    }
}
