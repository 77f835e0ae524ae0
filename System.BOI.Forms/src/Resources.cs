using System.Drawing;

namespace QiFaces.Properties
{
    /// <summary>
    /// Images embedded in the assembly. Form_Close is a blank 16x16 placeholder: the art is missing.
    /// </summary>
    public class Resources
    {
        static Image form_Close;
        public static Image Form_Close
        {
            get
            {
                if (form_Close == null) form_Close = Image.FromStream(typeof(Resources).Assembly.GetManifestResourceStream("QiFaces.Properties.Form_Close.png"));
                return form_Close;
            }
        }
    }
}
