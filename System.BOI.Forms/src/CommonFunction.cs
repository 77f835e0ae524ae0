namespace System.BOI.Common
{
    public class CommonFunction
    {
        /// <summary>
        /// The value as int; 0 for null or anything that is not a whole number.
        /// </summary>
        public static int tInt32(object obj)
        {
            int ret;
            int.TryParse(Convert.ToString(obj), out ret);
            return ret;
        }
    }
}
