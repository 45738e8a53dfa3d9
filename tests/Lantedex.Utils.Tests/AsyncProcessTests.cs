/*
 * Checks AsyncProcess by running small /bin/sh scripts. The first test starts a process and
 * collects what it writes to stdout and stderr through the two callbacks. The second expects Start
 * to return false when only one callback is set.
 */
using System.Diagnostics;
using System.Text;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class AsyncProcessTests
    {
        /// <summary>
        /// Builds a /bin/sh -c call with both streams redirected and UseShellExecute off. The
        /// script is put between double quotes, so it must not contain a double quote itself.
        /// </summary>
        static AsyncProcessStartInfo ShellInfo(string script)
        {
            return AsyncProcessStartInfo.Wrap(new ProcessStartInfo("/bin/sh", "-c \"" + script + "\"")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            });
        }

        [Fact]
        public void Start_StreamsStdoutAndStderrToTheirCallbacks()
        {
            var stdout = new StringBuilder();
            var stderr = new StringBuilder();
            var info = ShellInfo("echo out é; echo err 1>&2");
            info.StdOut = s => { lock (stdout) stdout.Append(s); };
            info.StdErr = s => { lock (stderr) stderr.Append(s); };

            var process = AsyncProcess.Start(info);
            process.WaitForExit();
            // The callbacks can still be running after WaitForExit returns, so this waits up to
            // five seconds for both builders to hold text. The locks in the callbacks keep the two
            // streams from appending to one builder at the same time.
            System.Threading.SpinWait.SpinUntil(() => stdout.Length > 0 && stderr.Length > 0, 5000);

            // The é checks that a non-ASCII character comes through the stdout callback unchanged,
            // and the trailing newline shows that each piece arrives with its line ending.
            Assert.Equal("out é\n", stdout.ToString());
            Assert.Equal("err\n", stderr.ToString());
        }

        [Fact]
        public void Start_WithoutBothCallbacks_ReturnsFalse()
        {
            var info = ShellInfo("echo out");
            info.StdOut = s => { };
            var process = new AsyncProcess { StartInfo = info };

            Assert.False(process.Start());
        }
    }
}
