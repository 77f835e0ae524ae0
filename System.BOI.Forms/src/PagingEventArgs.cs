namespace System.BOI.Forms
{
    public delegate void PagingEventHandler(object sender, PagingEventArgs e);

    /// <summary>
    /// The page and the rows a page that UC_DataView asks its PagingEvent handler to load.
    /// </summary>
    public class PagingEventArgs : EventArgs
    {
        public int Page;
        public int Rows;
        public PagingEventArgs(int page, int rows)
        {
            Page = page;
            Rows = rows;
        }
    }
}
