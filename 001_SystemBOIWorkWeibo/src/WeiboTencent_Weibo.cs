/*
 * Declares a post type that inherits all behaviour from Weibo_Weibo and adds nothing.
 */
using System.BOI.Program;
using System.BOI.Common;
using System.BOI.HTML;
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
