using System;
using System.Collections.Generic;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class CommonTests
    {
        public class Target
        {
            public int Number { get; set; }
            public int[] Numbers;
            public List<int> List { get; set; }
            public int? Maybe { get; set; }
            public Dictionary<string, int> Map { get; set; }
            public int N;
            public string[] Names;
            public void M(int n, string[] names) { N = n; Names = names; }
            public void OnlyNames(string[] names) { Names = names; }
        }

        [Fact]
        public void TypeFacts_DepthAndVariableName()
        {
            Assert.Equal(0, Common.Depth(typeof(object)));
            Assert.Equal(1, Common.Depth(typeof(string)));
            Assert.Equal(4, Common.Depth(typeof(ArgumentNullException)));
            var myVar = 1;
            Assert.Equal("myVar", Common.GetVariableName(() => myVar));
        }

        [Fact]
        public void InvokeSetMember_ConvertsTextToTheMemberType()
        {
            var t = new Target();
            Common.InvokeSetMember(typeof(Target).GetProperty("Number"), t, "42");
            Common.InvokeSetMember(typeof(Target).GetField("Numbers"), t, "1", "2", "3");
            Common.InvokeSetMember(typeof(Target).GetProperty("List"), t, "1", "2");
            Common.InvokeSetMember(typeof(Target).GetProperty("Maybe"), t, "7");

            Assert.Equal(42, Common.InvokeGetMember(typeof(Target).GetProperty("Number"), t));
            Assert.Equal(new[] { 1, 2, 3 }, t.Numbers);
            Assert.Equal(new List<int> { 1, 2 }, t.List);
            Assert.Equal(7, t.Maybe);
            Assert.Throws<ArgumentException>(() => Common.InvokeSetMember(typeof(Target).GetProperty("Map"), t, "{ a, 1 }"));
        }

        [Fact]
        public void InvokeSetMember_MethodsLastArrayParameterTakesTheRemainingValues()
        {
            var t = new Target();
            Common.InvokeSetMember(typeof(Target).GetMethod("M"), t, "3", "a", "b");
            Assert.Equal(3, t.N);
            Assert.Equal(new[] { "a", "b" }, t.Names);

            Common.InvokeSetMember(typeof(Target).GetMethod("OnlyNames"), t, "a", "b");
            Assert.Equal(new[] { "a", "b" }, t.Names);
        }

        [Fact]
        public void GetConverter_ArrayRendersItsElements()
        {
            Assert.Equal("{ 1, 2 }", Common.GetConverter(typeof(int[])).ConvertToString(new[] { 1, 2 }));
            Assert.Equal("{ a, b }", Common.GetConverter(typeof(string[])).ConvertToString(new[] { "a", "b" }));
        }

        [Fact]
        public void ParseArray_ReadsBracedListsOnly()
        {
            object output = null;
            Assert.True(Common.ParseArray<int>("{ 1, 2, 3 }", ref output));
            Assert.Equal(new[] { 1, 2, 3 }, output);

            Assert.False(Common.ParseArray<int>("5", ref output));
            Assert.Equal(new[] { "5" }, output);
        }
    }
}
