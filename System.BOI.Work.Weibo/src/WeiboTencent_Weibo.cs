/*
 * Declares a post type that inherits all behaviour from Weibo_Weibo and adds nothing.
 */
using System.BOI.Common;
namespace System.BOI.Work.Weibo
{
    public class WeiboTencent_Weibo:Weibo_Weibo
    {
        public WeiboTencent_Weibo()
            : base()
        {
        }
    }
}
