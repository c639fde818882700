/*
 * Keeps string-keyed cache entries together with a running total of their sizes, which Add and
 * Remove on this type keep up to date. Purge drops entries that lag the current generation by at
 * least a threshold, and it removes them through the size-aware Remove.
 */
using System.Collections.Generic;

namespace TabTextFinder.Finder
{
    /// <summary>
    /// ファイルキャッシュ情報連想配列
    /// </summary>
    class FileCaches<T> : Dictionary<string, T> where T : IFileCache
    {
        // --------------------------------------------------------------------
        // property
        // --------------------------------------------------------------------
        #region property

        /// <summary>
        /// ファイルキャッシュ総サイズ
        /// </summary>
        public long Size { get; private set; }

        #endregion

        // --------------------------------------------------------------------
        // method
        // --------------------------------------------------------------------
        #region method

        /// <summary>
        /// キャッシュを追加する
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="cache">キャッシュ</param>
        public new void Add(string key, T cache)
        {
            // base.Add throws on a duplicate key before Size is touched, so a rejected add leaves
            // the total unchanged. Calls made through a Dictionary reference bypass this hidden
            // method and do not update Size.
            base.Add(key, cache);
            Size += cache.Size;
        }

        /// <summary>
        /// キャッシュを削除する
        /// </summary>
        /// <param name="key">キー</param>
        public new bool Remove(string key)
        {
            if (!TryGetValue(key, out var cache)) return false;
            // The entry's size is read before removal, while the entry is still reachable.
            Size -= cache.Size;
            return base.Remove(key);
        }


        /// <summary>
        /// 指定世代のキャッシュを削除する
        /// </summary>
        /// <param name="generation">現在世代</param>
        /// <param name="threshold">この世代種長以上にならないデータをキャッシュする</param>
        public void Purge(uint generation, int threshold)
        {
            // Keys are gathered first because removing from a Dictionary while enumerating its
            // Keys throws an InvalidOperationException.
            var delete = new List<string>();
            foreach (var k in Keys)
            {
                var cache = this[k];
                // For example, with generation 10 and threshold 3, an entry of generation 7 (age
                // 3) is removed and one of generation 8 (age 2) is kept.
                if (generation - cache.Generation >= threshold)
                    delete.Add(k);
            }
            foreach (var d in delete)
                Remove(d);
            CheckSize();
        }

        /// <summary>
        /// キャッシュサイズが一致しているか確認する
        /// </summary>
        private bool CheckSize()
        {
            long size = 0;
            foreach (var cache in Values)
                size += cache.Size;
            return Size == size;
        }

        #endregion
    }
}
