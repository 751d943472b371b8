namespace PointingOut
{
    /// <summary>
    /// Holds the folder path where remark files are saved for syncing.
    /// </summary>
    public class SyncroSetting
    {
        /// <summary>
        /// 指摘ファイルの保存パス
        /// </summary>
        public string Path;
    }
}
