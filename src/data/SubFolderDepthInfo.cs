/*
 * A fixed list of subfolder search depths offered in a combo box, each pairing a display name with
 * an integer depth.
 */
namespace AlnoRio.data
{
    /// <summary>
    /// コンボボックスに設定するためのオブジェクトです
    /// </summary>
    internal class SubFolderDepthInfo : BaseCode
    {
        /// <summary>
        /// 検索階層の深さ
        /// </summary>
        internal int Depth { get; private set; }

        /// <summary>
        /// The constructor is private, so the entries in ALLDef are the only instances. The list
        /// starts with depth 99, then 0, then 1 through 9, in that order.
        /// </summary>
        private SubFolderDepthInfo(string name, int depth) : base(name)
        {
            Depth = depth;
        }

        /// <summary>
        /// 検索階層の深さ一覧のオブジェクトマップです
        /// </summary>
        internal static readonly Def<SubFolderDepthInfo> ALLDef = new Def<SubFolderDepthInfo>(new SubFolderDepthInfo[] {
            new SubFolderDepthInfo("全対象", 99),
            new SubFolderDepthInfo("対象外", 0),
            new SubFolderDepthInfo("1階層", 1),
            new SubFolderDepthInfo("2階層", 2),
            new SubFolderDepthInfo("3階層", 3),
            new SubFolderDepthInfo("4階層", 4),
            new SubFolderDepthInfo("5階層", 5),
            new SubFolderDepthInfo("6階層", 6),
            new SubFolderDepthInfo("7階層", 7),
            new SubFolderDepthInfo("8階層", 8),
            new SubFolderDepthInfo("9階層", 9),
        });
    }
}
