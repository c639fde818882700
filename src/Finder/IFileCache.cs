namespace TabTextFinder.Finder
{
    /// <summary>
    /// ファイルキャッシュ情報
    /// </summary>
    interface IFileCache
    {
        // --------------------------------------------------------------------
        // property
        // --------------------------------------------------------------------
        #region property

        /// <summary>
        /// キャッシュサイズ
        /// </summary>
        long Size { get; }

        /// <summary>
        /// キャッシュ世代
        /// </summary>
        uint Generation { get; }

        #endregion
    }
}
