using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace System.BOI.Common
{
    /// <summary>
    /// A JSON object read from text: its members in c_hs, nested objects as Hashtable, arrays as
    /// List&lt;object&gt;, strings and numbers as they are.
    /// </summary>
    public class JSON
    {
        public Hashtable c_hs;

        public JSON(string text)
        {
            c_hs = (Hashtable)Convert(new JavaScriptSerializer().DeserializeObject(text));
        }

        static object Convert(object obj)
        {
            if (obj is Dictionary<string, object>)
            {
                Hashtable hs = new Hashtable();
                foreach (KeyValuePair<string, object> kv in (Dictionary<string, object>)obj) hs[kv.Key] = Convert(kv.Value);
                return hs;
            }
            if (obj is object[])
            {
                List<object> list = new List<object>();
                foreach (object o in (object[])obj) list.Add(Convert(o));
                return list;
            }
            return obj;
        }
    }
}
