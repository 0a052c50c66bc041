namespace WF2KUtility
{
    /// <summary>
    /// Columns of the channel list: Ch, Type, Value. SubItems[0] is the Ch text.
    /// </summary>
    public static class MainForm
    {
        public const int IDX_COLUMN_TYPE = 1;
        public const int IDX_COLUMN_VALUE = 2;
        public const int NUM_DATACOLUMN = 2;
    }
}
