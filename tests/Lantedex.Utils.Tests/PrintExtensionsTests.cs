/*
 * Checks that each Print variant writes a line to the console and hands back the value it was
 * called on. The console output is captured in a StringWriter and then compared line by line.
 */
using System;
using System.IO;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class PrintExtensionsTests
    {
        [Fact]
        public void Print_WritesToConsoleAndReturnsTheReceiver()
        {
            var console = Console.Out;
            var text = new StringWriter();
            Console.SetOut(text);
            try
            {
                Assert.Equal(5, 5.Print());
                Assert.Equal("x={0}", "x={0}".Print(6));
                7.Print(8);
                new[] { 1, 2 }.Print();
                new Exception("boom").Print();
                Assert.Equal(9, 9.PrintIf(i => i > 10));
                10.PrintIfElse(i => i > 10, "small");
                11.PrintIfElse(i => i > 10, "small");
            }
            finally
            {
                // This is restored in finally so that a failed assert does not leave later tests
                // writing into the captured writer.
                Console.SetOut(console);
            }
            // "7 8 " keeps a trailing space, and the last empty entry comes from the final
            // newline. 9.PrintIf wrote nothing because its condition was false.
            Assert.Equal(new[] { "5", "x=6", "7 8 ", "1", "2", "boom", "small", "11", "" },
                text.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None));
        }
    }
}
