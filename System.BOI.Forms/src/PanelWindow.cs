/*
 * Panel drawn as a small window: a gray border, a blue title strip with the Title text, and a
 * close image at the top right. A press on that image raises OnClose and hides the panel unless a
 * handler cancels. A press anywhere else sends SC_DRAGMOVE to the panel or to MoveHandle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.BOI.Common;
using System.ComponentModel;

namespace System.BOI.Forms
{
    public class PanelWindow : Panel
    {
        /// <summary>
        /// When non-zero, drag commands go to this window handle instead of to the panel itself.
        /// </summary>
        public IntPtr MoveHandle = IntPtr.Zero;
        [Browsable(true), Description("关闭事件"), Category("BOI")]
        public event FormClosingEventHandler OnClose;
        private string title = "";
        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                this.Invalidate();
            }
        }
        public PanelWindow()
            : base()
        {

        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (this.InCloseBtn(e.Location))
            {
                // Handlers can set Cancel to keep the panel visible.
                FormClosingEventArgs fme = new FormClosingEventArgs(CloseReason.UserClosing, false);
                if (OnClose != null)
                {
                    OnClose(this, fme);
                }
                if (fme.Cancel == false)
                {
                    this.Hide();
                }
            }
            else
            {
                // Capture is released before the drag command is sent.
                Win32.ReleaseCapture();
                if (MoveHandle == IntPtr.Zero)
                {
                    Win32.SendMessage(this.Handle, Win32.WM_SYSCOMMAND, Win32.SC_DRAGMOVE, 0);
                }
                else
                {
                    Win32.SendMessage(MoveHandle, Win32.WM_SYSCOMMAND, Win32.SC_DRAGMOVE, 0);
                }
            }
            base.OnMouseDown(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (this.InCloseBtn(e.Location))
            {
                this.Cursor = Cursors.Hand;
            }
            else
            {
                this.Cursor = Cursors.Default;
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Close-button hit area: 16x16 pixels, 20 px in from the right edge and 4 px down, the
        /// same place where OnPaint draws the image.
        /// </summary>
        private Boolean InCloseBtn(Point p)
        {
            Rectangle r = new Rectangle(this.ClientRectangle.Width - 20, 4, 16, 16);
            return r.Contains(p);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = this.ClientRectangle;
            using (SolidBrush back = new SolidBrush(this.BackColor)) g.FillRectangle(back, r);
            // The border is drawn one pixel inside the client size so its right and bottom lines
            // show. The title strip is inset 2 px from the left and top; a 200 px wide panel gives
            // a 196 px wide, 20 px high strip.
            r.Height -= 1;
            r.Width -= 1;
            g.DrawRectangle(Pens.Gray, r);
            r.X += 2;
            r.Y += 2;
            r.Width -= 3;
            r.Height = 20;
            g.FillRectangle(Brushes.DodgerBlue, r);
            g.DrawImage(QiFaces.Properties.Resources.Form_Close, this.ClientRectangle.Width - 20, 4, 16, 16);
            g.DrawString(title, this.Font, Brushes.White, 6, 6);
        }
    }
}
