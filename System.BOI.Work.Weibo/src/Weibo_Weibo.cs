namespace System.BOI.Work.Weibo
{
    /// <summary>
    /// Base of the post types.
    /// </summary>
    public class Weibo_Weibo
    {
        public Weibo_Weibo()
        {
        }
    }
}
