namespace System.BOI.Forms
{
    public delegate void PagingEventHandler(object sender, PagingEventArgs e);
}
