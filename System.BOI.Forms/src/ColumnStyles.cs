namespace System.BOI.Forms
{
    /// <summary>
    /// Column of UC_DataView.SetSource: its field name and the type of its values.
    /// </summary>
    public class ColumnStyles
    {
        public string Name;
        public Type DataType = typeof(string);
    }
}
