/*
 * Tests the sequence and string extensions: Plus, Head, Tail and Last, the folds, Flatten with its
 * joining helpers, and ForEach. The rule running through them is that Head, Last and Tail give
 * null for null or empty input. A one-item input, by contrast, has an empty tail.
 */
using System.Collections.Generic;
using System.Linq;
using Lantedex.Utils;
using Xunit;

namespace Lantedex.Utils.Tests
{
    public class EnumerableExtensionsTests
    {
        [Fact]
        public void Sequences_PlusHeadLastTail()
        {
            Assert.Equal(new[] { 1, 2, 3 }, new[] { 1 }.Plus(2, 3));
            Assert.Equal(new List<int> { 1, 2 }, new List<int> { 1 }.Plus(new List<int> { 2 }));
            Assert.Equal("ab", "abc".Head(2));
            Assert.Equal("a", "abc".Head());
            Assert.Equal(new[] { 2, 3 }, new[] { 1, 2, 3 }.Tail());
            Assert.Equal("bc", "abc".Tail());
            // Last(n) takes the final n items, and asking for more than there are returns all of
            // them, as "abc".Last(5) shows.
            Assert.Equal(new[] { 4, 5 }, new[] { 1, 2, 3, 4, 5 }.Last(2));
            Assert.Equal("c", "abc".Last());
            Assert.Equal("abc", "abc".Last(5));
        }

        [Fact]
        public void HeadLastTail_OfNullOrEmptyAreNull()
        {
            IEnumerable<int> none = null;
            Assert.Null(none.Head(1));
            Assert.Null(Enumerable.Empty<int>().Last(1));
            Assert.Null(Enumerable.Empty<int>().Tail());
            // A single item has an empty tail, not null; only null or empty input gives null.
            Assert.Empty(new[] { 1 }.AsEnumerable().Tail());
            Assert.Null(new int[0].Head(1));
            Assert.Null(new List<int>().Last(1));
            Assert.Null(new int[0].Tail());
            Assert.Null(((string)null).Head());
            Assert.Null("".Last(1));
            Assert.Null("".Tail());
        }

        [Fact]
        public void Folds_RunInTheirOwnOrder()
        {
            var items = new[] { 1, 2, 3 };
            // FoldRight starts from the last item: 0 - 3 - 2 - 1 = -6, and appending gives "321".
            // FoldLeft and Fold start from the first item and give "123".
            Assert.Equal(-6, items.FoldRight((acc, i) => acc - i, 0));
            Assert.Equal("321", items.FoldRight((acc, i) => acc + i, ""));
            Assert.Equal("123", items.FoldLeft((acc, i) => acc + i, ""));
            Assert.Equal("123", items.AsEnumerable().Fold((acc, i) => acc + i, ""));
        }

        [Fact]
        public void Flatten_JoinsAndSurrounds()
        {
            Assert.Equal("{ 1, 2, 3 }", new[] { 1, 2, 3 }.Flatten("{ ", ", ", " }"));
            // An empty sequence still gets the opening and closing text, with nothing between
            // them.
            Assert.Equal("{  }", new int[0].Flatten("{ ", ", ", " }"));
            // Between joins with a space by default, and a null separator joins with nothing.
            // Surround treats a null end as empty text.
            Assert.Equal("1 2", new[] { 1, 2 }.Between());
            Assert.Equal("12", new[] { 1, 2 }.Between(null));
            Assert.Equal("[x", "x".Surround("[", null));
        }

        [Fact]
        public void ForEach_VisitsEveryItem()
        {
            var seen = new List<object>();
            new[] { 1, 2 }.ForEach(i => seen.Add(i));
            ((System.Collections.IEnumerable)new[] { "a" }).ForEach<string>(s => seen.Add(s));
            Assert.Equal(new object[] { 1, 2, "a" }, seen);
        }
    }
}
