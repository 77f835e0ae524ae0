/*
 * Shows a busy label over a control for as long as a CommonLoading object lives. Each constructor
 * builds or takes a label, and Init adds it to the control, brings it to the front and pumps
 * messages so it paints at once. SetText updates the caption while work runs. Dispose removes the
 * label by its fixed name and disposes it, so wrapping the work in a using block hides the label
 * again.
 */
using System;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    /// <summary>
    ///  在当前控件里, 新建一个图层, 并Loading, 在Dispose(), 时候移除, 并释放资源
    /// </summary>
    public class CommonLoading : IDisposable
    {
        /// <summary>
        /// Set only in Init; Dispose checks it for null before removing the label.
        /// </summary>
        private Control ctlMain;
        private Label ctlLabel;
        public CommonLoading(System.Windows.Forms.Control ctl)
        {
            Label lbl = new Label();
            lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lbl.BackColor = Drawing.Color.LightYellow;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            lbl.Size = new System.Drawing.Size(148, 47);
            // Centred from ctl's size at construction time; the left and right anchors then
            // stretch the label's width as ctl resizes.
            lbl.Location = GetCenter(ctl, lbl.Size);
            lbl.Name = "Loading_Label";
            lbl.Text = "运行中, 请稍候...";
            lbl.isLineDistance = false;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Init(ctl, lbl);
        }

        private Drawing.Point GetCenter(Control ctl, Drawing.Size size)
        {
            // A 500x300 parent and a 148x47 label give (176,126); a parent smaller than the label
            // gives negative coordinates.
            return new Drawing.Point((ctl.Width - size.Width) >> 1, (ctl.Height - size.Height) >> 1);
        }

        public CommonLoading(System.Windows.Forms.Control ctl, string text)
        {
            Label lbl = new Label();
            lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lbl.BackColor = Drawing.Color.LightYellow;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            lbl.Size = new System.Drawing.Size(329, 78);
            lbl.Location = GetCenter(ctl, lbl.Size);
            lbl.Name = "Loading_Label";
            lbl.Text = text;
            lbl.isLineDistance = false;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Init(ctl, lbl);
        }

        public CommonLoading(System.Windows.Forms.Control ctl, string text, Drawing.Color foreColor, Drawing.Color backColor, Drawing.Size size)
        {
            Label lbl = new Label();
            lbl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            lbl.BackColor = backColor;
            lbl.ForeColor = foreColor;
            lbl.BorderStyle = BorderStyle.FixedSingle;
            lbl.Name = "Loading_Label";
            lbl.Size = size;
            lbl.Location = GetCenter(ctl, lbl.Size);
            lbl.Text = text;
            lbl.isLineDistance = false;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Init(ctl, lbl);
        }

        /// <summary>
        /// The given label keeps its own size, position and look; only its name is changed so
        /// Dispose can find it.
        /// </summary>
        public CommonLoading(System.Windows.Forms.Control ctl, Label labloading)
        {
            labloading.Name = "Loading_Label";
            Init(ctl, labloading);
        }

        void Init(Control ctl, Label labloading)
        {
            ctlMain = ctl;
            ctlLabel = labloading;
            ctlMain.Controls.Add(labloading);
            labloading.BringToFront();
            // Pumping messages here paints the label before the caller's blocking work begins.
            Application.DoEvents();
        }

        public void SetText(string text)
        {
            if (ctlLabel != null)
            {
                ctlLabel.Text = text;
                Application.DoEvents();
            }
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if (ctlMain != null)
            {
                // Removal uses the name every constructor assigns, then the label itself is
                // disposed.
                ctlMain.Controls.RemoveByKey("Loading_Label");
                ctlLabel.Dispose();
            }
        }
    }
}
