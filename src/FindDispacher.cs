/*
 * Bundles two caller-supplied callbacks: one reports whether a search is currently running, and
 * one starts a search for a given text. Code holding the dispatcher can then check for and start
 * searches without a reference to the object that does the work.
 */
namespace TabTextFinder
{
    /// <summary>
    /// 非同期調査ディスパッチャ
    /// </summary>
    sealed class FindDispacher
    {
        // --------------------------------------------------------------------
        // define
        // --------------------------------------------------------------------
        #region delegate

        /// <summary>
        /// 実行デリゲート通知
        /// </summary>
        public delegate bool IsWorkingDelegate();

        /// <summary>
        /// 実行デリゲート実行
        /// </summary>
        public delegate void InvokeFindDelegate(string text);

        #endregion

        // --------------------------------------------------------------------
        // property
        // --------------------------------------------------------------------
        #region property

        /// <summary>
        /// 実行デリゲート
        /// </summary>
        public IsWorkingDelegate IsWorking
        {
            // Only the constructor sets this, so the callback stays fixed for the dispatcher's
            // lifetime. A null argument is stored as given, and invoking it then throws.
            get;
            private set;
        }

        /// <summary>
        /// 実行デリゲート実行
        /// </summary>
        public InvokeFindDelegate InvokeFind
        {
            // This is also fixed after construction, and callers pass the search text straight to
            // the supplied callback.
            get;
            private set;
        }

        #endregion

        // --------------------------------------------------------------------
        // method
        // --------------------------------------------------------------------
        #region method

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="is_working">ワーキング確認デリゲート</param>
        /// <param name="invoke_find">検索開始デリゲート</param>
        public FindDispacher(IsWorkingDelegate is_working, InvokeFindDelegate invoke_find)
        {
            IsWorking = is_working;
            InvokeFind = invoke_find;
        }

        #endregion
    }
}
