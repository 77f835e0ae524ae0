using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    /// <summary>
    /// Label whose lines can be spaced by hand: with isLineDistance on, each line of Text is painted
    /// Font.Height + LineDistance below the one before; with it off, the plain Label painting.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        private bool lineDistanceOn = false;
        private int lineDistance = 0;
        public bool isLineDistance
        {
            get { return lineDistanceOn; }
            set
            {
                lineDistanceOn = value;
                this.Invalidate();
            }
        }
        public int LineDistance
        {
            get { return lineDistance; }
            set
            {
                lineDistance = value;
                this.Invalidate();
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            if (!lineDistanceOn)
            {
                base.OnPaint(e);
                return;
            }
            PointF pt = new PointF(this.Padding.Left, this.Padding.Top);
            using (SolidBrush forebrush = new SolidBrush(this.ForeColor))
            {
                foreach (string line in this.Text.Replace("\r\n", "\n").Split('\n'))
                {
                    e.Graphics.DrawString(line, this.Font, forebrush, pt);
                    pt.Y += this.Font.Height + lineDistance;
                }
            }
        }
    }
}
