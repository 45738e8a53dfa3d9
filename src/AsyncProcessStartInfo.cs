//
// AsyncProcessStartInfo:
//
//      Start info for AsyncProcess. ProcessStartInfo is sealed, so
//      this class holds one and adds the stdout and stderr callbacks.
//
using System;
using System.Diagnostics;

namespace Lantedex.Utils
{
    public class AsyncProcessStartInfo
    {
        private ProcessStartInfo _ProcessStartInfo;

        public static AsyncProcessStartInfo Wrap(ProcessStartInfo inProcessStartInfo)
        {
            AsyncProcessStartInfo asyncProcessStartInfo = new AsyncProcessStartInfo();
            asyncProcessStartInfo._ProcessStartInfo = inProcessStartInfo;
            return asyncProcessStartInfo;
        }
        public static ProcessStartInfo UnWrap(AsyncProcessStartInfo inAsyncProcessStartInfo)
        {
            return inAsyncProcessStartInfo._ProcessStartInfo;
        }
        public Action<string> StdOut { get; set; }
        public Action<string> StdErr { get; set; }
    }
}
