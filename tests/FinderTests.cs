/*
 * Tests FileCaches and FindDispacher against TestCache records, checking that Size tracks the sum
 * of the cached sizes through Add, Remove and Purge, and that FindDispacher forwards to the
 * delegates it was built with.
 */
using System;
using TabTextFinder.Finder;
using Xunit;

namespace TabTextFinder.Tests
{
    /// <summary>
    /// テスト用ファイルキャッシュ
    /// </summary>
    sealed record TestCache(long Size, uint Generation) : IFileCache;

    /// <summary>
    /// FindDispacher と FileCaches のテスト
    /// </summary>
    public class FinderTests
    {
        /// <summary>
        /// 実行確認と検索開始が呼び出し元のデリゲートに渡る
        /// </summary>
        [Fact]
        public void DispatchesToCallersDelegates()
        {
            string found = null;
            var dispacher = new FindDispacher(() => true, text => found = text);
            Assert.True(dispacher.IsWorking());
            // found is set before InvokeFind returns, so the find delegate runs synchronously.
            dispacher.InvokeFind("abc");
            Assert.Equal("abc", found);
        }

        /// <summary>
        /// 追加でサイズが増え、重複キーは例外でサイズは変わらない
        /// </summary>
        [Fact]
        public void AddKeepsTotalSize()
        {
            var caches = new FileCaches<TestCache> { { "a", new TestCache(3, 0) }, { "b", new TestCache(4, 0) } };
            Assert.Equal(7, caches.Size);
            // A duplicate key throws ArgumentException, and the rejected entry's size must not be
            // counted.
            Assert.Throws<ArgumentException>(() => caches.Add("a", new TestCache(10, 0)));
            Assert.Equal(7, caches.Size);
        }

        /// <summary>
        /// 削除でサイズが減り、無いキーは false でサイズは変わらない
        /// </summary>
        [Fact]
        public void RemoveTakesSizeOff()
        {
            var caches = new FileCaches<TestCache> { { "a", new TestCache(3, 0) }, { "b", new TestCache(4, 0) } };
            Assert.True(caches.Remove("a"));
            Assert.Equal(4, caches.Size);
            Assert.False(caches.Remove("not-cached"));
            Assert.Equal(4, caches.Size);
            Assert.Single(caches);
        }

        /// <summary>
        /// 閾値以上古い世代を削除し、世代の折り返しも扱う
        /// </summary>
        [Fact]
        public void PurgeRemovesOldGenerations()
        {
            var caches = new FileCaches<TestCache>
            {
                { "wrapped", new TestCache(1, uint.MaxValue) },
                { "old", new TestCache(2, 0) },
                { "kept", new TestCache(4, 1) },
                { "new", new TestCache(8, 2) },
            };
            // With current generation 2 and threshold 2, generation 0 is 2 behind and goes, while
            // 1 and 2 stay; uint.MaxValue counts as 3 behind after wrapping, so it goes too,
            // leaving kept and new in order with Size 4 + 8 = 12.
            caches.Purge(2, 2);
            Assert.Equal(new[] { "kept", "new" }, caches.Keys);
            Assert.Equal(12, caches.Size);
        }
    }
}
