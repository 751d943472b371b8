/*
 * Pairs a source-document comment with a target-document comment under one shared ID, and either
 * slot may be null. SyncroCommentList maps IDs to these pairs, and the indexer uses the numeric
 * value of SyncroCommentType as the array index.
 */
namespace PointingOut
{
    using System.Collections.Generic;
    using W = Microsoft.Office.Interop.Word;


    /// <summary>
    /// ワード同期比較用のコメントアイテム
    /// </summary>
    /// <remarks>構成は先行(Source)/後行(Target)のコメント情報合わせて1アイテム、存在しないコメント情報がある可能性あり</remarks>
    internal class SyncroCommentItem
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="code">コード</param>
        public SyncroCommentItem(uint code)
        {
            this.ItemCode = code;
            // Two slots, index 0 for Source and 1 for Target; both start as null.
            this.Comments = new W.Comment[2];
        }

        /// <summary>
        /// コメント情報(先行：Source/後行：Target)
        /// </summary>
        public W.Comment this[SyncroCommentType type]
        {
            get { return this.Comments[(int)type]; }
            set { this.Comments[(int)type] = value; }
        }

        /// <summary>
        /// アイテム識別コード
        /// </summary>
        public uint ItemCode { get; }

        /// <summary>
        /// コメント情報領域保持配列
        /// </summary>
        public W.Comment[] Comments { get; }
    }

    /// <summary>
    /// 同期比較の文書識別(SyncroCommentItemの配列の添字)
    /// </summary>
    internal enum SyncroCommentType
    {
        /// <summary>
        /// The values must stay 0 and 1 because they index the two-slot Comments array.
        /// </summary>
        Source = 0,
        Target = 1,
    }

    /// <summary>
    /// ワード同期比較用のコメントアイテムリスト
    /// </summary>
    /// <remarks>キーはコードになる</remarks>
    internal class SyncroCommentList : Dictionary<uint, SyncroCommentItem>
    {
    }
}
