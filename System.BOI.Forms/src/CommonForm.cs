/*
 * Static helpers for WinForms screens. They add or look up child controls inside a given
 * container, show message boxes, and defer or offload work. CreateWaitCtl and ShowTips add a label
 * to a parent and call Application.DoEvents so it paints before the caller's next step.
 * ThreadFormLoadTimer runs a ParameterizedThreadStart later on the UI thread through a one-shot
 * Forms timer, and ThreadWork runs one on a BackgroundWorker thread. GetFormByName searches
 * Controls recursively, while the panel radio and check helpers look only at direct children.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    public class CommonForm
    {
        /// <summary>
        /// 创家一个等待控件
        /// </summary>
        /// <param name="mainctl"></param>
        /// <param name="text"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Control CreateWaitCtl(Control mainctl, string text, int width, int height)
        {
            // A zero width or height picks the default size of 248 by 59; negative values are kept
            // as given.
            if (width == 0) width = 248;
            if (height == 0) height = 59;
            // Null or empty text gets a default loading caption.
            if (string.IsNullOrEmpty(text))
                text = "加载中...";
            Label lbloadimg = new Label();
            //lbloadimg
            lbloadimg.Anchor = AnchorStyles.None;
            lbloadimg.BackColor = System.Drawing.Color.LightYellow;
            lbloadimg.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            lbloadimg.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            lbloadimg.ForeColor = Drawing.Color.RoyalBlue;
            // This Location is replaced by the Top and Left assignments below, which position the
            // label from the parent's current size.
            lbloadimg.Location = new Point(179, 143);
            lbloadimg.Name = "lbwait";
            lbloadimg.isLineDistance = false;
            lbloadimg.Size = new Size(width, height);
            lbloadimg.TabIndex = 3;
            lbloadimg.Text = text;
            lbloadimg.TextAlign = ContentAlignment.MiddleCenter;
            // With a 600x400 parent and a 248x59 label, Top = (400-59-59)>>1 = 141 and Left =
            // (600-248)>>1 = 176. The >> 1 halves the value and rounds toward negative infinity
            // when the difference is negative.
            lbloadimg.Top = (mainctl.Height - lbloadimg.Height - lbloadimg.Height) >> 1;
            lbloadimg.Left = (mainctl.Width - lbloadimg.Width) >> 1;
            mainctl.Controls.Add(lbloadimg);
            lbloadimg.BringToFront();
            // DoEvents lets the label paint before the caller starts blocking work. Nothing here
            // removes the label, so the caller must remove or dispose the returned control to hide
            // it.
            Application.DoEvents();
            return lbloadimg;
        }

        /// <summary>
        /// 编辑QQViewLink的图标
        /// </summary>
        /// <param name="pb"></param>
        /// <param name="qq"></param>
        /// <param name="type"></param>
        public static void QQView_SetPicture(PictureBox pb, string qq, int type)
        {
            // Both addresses are built by plain concatenation of the qq argument. The Tag holds
            // the address that QQView_Click opens.
            pb.ImageLocation = "http://wpa.qq.com/pa?p=2:" + qq + ":41";
            pb.Tag = "http://wpa.qq.com/msgrd?v=3&uin=" + qq + "&site=qq&menu=yes";
            pb.SizeMode = PictureBoxSizeMode.AutoSize;
            pb.Cursor = Cursors.Hand;
            // Removing before adding keeps exactly one QQView_Click subscription when this is
            // called repeatedly on the same PictureBox, because delegates to the same static
            // method compare equal.
            pb.Click -= new EventHandler(QQView_Click);
            pb.Click += new EventHandler(QQView_Click);

        }

        /// <summary>
        /// Hands the Tag string to Process.Start; a PictureBox with a null Tag does nothing. The
        /// sender must be a PictureBox or the cast throws.
        /// </summary>
        public static void QQView_Click(object sender, EventArgs e)
        {
            PictureBox pb = (PictureBox)sender;
            if (pb.Tag == null) return;
            Process.Start(pb.Tag.ToString());
        }
        /// <summary>
        /// 将窗口滚到底部
        /// </summary>
        /// <param name="tb"></param>
        public static void TextBox_ScrollEnd(TextBox tb)
        {
            tb.Select(tb.Text.Length, 0); //光标定位到文本最后 
            tb.ScrollToCaret(); //滚动到控件光标处

        }
        /// <summary>
        /// 填充FORM到窗体
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="frm"></param>
        /// <returns></returns>
        public static void FillForm2Panel(Control panel, Form frm, object extdata)
        {
            // TopLevel must be false before a Form can be added to another control's Controls
            // collection, otherwise the Add throws.
            frm.TopLevel = false;
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.Dock = DockStyle.Fill;
            // Tag carries extdata for the hosted form to read.
            frm.Tag = extdata;
            // Clear detaches earlier children without disposing them, so a previously hosted form
            // is not disposed here.
            panel.Controls.Clear();
            panel.Controls.Add(frm);
            frm.Show();
        }
        /// <summary>
        /// 初使化系统内部的WEB浏览器控件
        /// </summary>
        /// <param name="web"></param>
        public static void InitWebBrowser(WebBrowser web)
        {
            web.ScriptErrorsSuppressed = true;
        }

        /// <summary>
        /// Boxed into the timer's Tag so the Tick handler can recover the callback and its
        /// argument.
        /// </summary>
        struct ThreadFormLoadWorkTag
        {
            public object param;
            public ParameterizedThreadStart func;
            public int timeout;
        }
        /// <summary>
        /// 在窗体已经 渲染完毕的情况下, 延迟运行一个动作
        /// </summary>
        /// <param name="func"></param>
        /// <param name="param"></param>
        public static void ThreadFormLoadTimer(ParameterizedThreadStart func, object param, int delay)
        {
            // Delays of 50 ms or less are raised to 50, so the action never runs sooner than one
            // 50 ms interval after the call.
            if (delay <= 50) delay = 50;
            ThreadFormLoadWorkTag tag = new ThreadFormLoadWorkTag();
            tag.param = param;
            tag.func = func;
            tag.timeout = 0;
            // A Forms timer raises Tick on the thread that pumps messages, so func runs on the UI
            // thread and may touch controls. It fires only once the current handler, such as Load,
            // has returned and messages are being pumped.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Enabled = false;
            timer.Interval = delay;
            timer.Tag = tag;
            timer.Tick += new EventHandler(ThreadFormLoadTimer_Tick);
            timer.Start();
        }

        static void ThreadFormLoadTimer_Tick(object sender, EventArgs e)
        {
            System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)sender;
            ThreadFormLoadWorkTag tag = (ThreadFormLoadWorkTag)timer.Tag;
            // Stopping before invoking makes the timer one-shot, so func runs once even if it
            // pumps messages or takes longer than the interval.
            timer.Stop();
            tag.func(tag.param);
        }

        /// <summary>
        /// Holds the func passed to the most recent ThreadWork call; backgroundWorker_DoWork reads
        /// it.
        /// </summary>
        static ParameterizedThreadStart ThreadWork_Func;

        /// <summary>
        /// Runs on the worker thread and calls whatever callback ThreadWork stored last, passing it
        /// the worker's argument.
        /// </summary>
        public static void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (ThreadWork_Func != null) ThreadWork_Func(e.Argument);
        }

        public static void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

        }
        /// <summary>
        /// 启动一个次线程工作
        /// </summary>
        /// <param name="func"></param>
        /// <param name="param"></param>
        /// <param name="timeout"></param>
        public static void ThreadWork(Control ctl, ParameterizedThreadStart func, object param, int timeout)
        {
            // The lock covers only setup and start. RunWorkerAsync returns at once, and the work
            // runs on a pool thread after the lock is released.
            lock (ctl)
            {
                System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
                ThreadWork_Func = func;
                // The anonymous handler captures func, so each worker runs its own callback with
                // param as e.Argument. The callback runs off the UI thread and must marshal any
                // access to controls.
                worker.DoWork += delegate(object sender, System.ComponentModel.DoWorkEventArgs e) { func(e.Argument); };
                // An exception thrown by func is caught by the BackgroundWorker and handed to this
                // handler in e.Error.
                worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
                worker.RunWorkerAsync(param);
            }
        }
        /// <summary>
        /// 线程等待
        /// </summary>
        /// <param name="timeout"></param>
        public static void Sleep(int timeout)
        {
            // Sleeps in 50 ms slices and pumps messages between them so the UI keeps responding.
            // The remainder is dropped: 175 gives 3 slices (150 ms), and anything under 50 returns
            // at once.
            int lp = timeout / 50;
            for (int ix = 0; ix < lp; ix++)
            {
                Thread.Sleep(50);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// 设置 数值控件的最大值
        /// </summary>
        /// <param name="nd"></param>
        /// <param name="value"></param>
        public static void SetNumericUpDown(NumericUpDown nd, decimal value)
        {
            // Clamps into [Minimum, Maximum] because assigning an out-of-range Value throws
            // ArgumentOutOfRangeException. With a range of 0 to 100, 150 becomes 100 and -5
            // becomes 0.
            if (value < nd.Minimum) value = nd.Minimum;
            if (value > nd.Maximum) value = nd.Maximum;
            nd.Value = value;
        }
        /// <summary>
        /// 绑定一个单个的错误提示
        /// </summary>
        /// <param name="ctl"></param>
        /// <param name="type"></param>
        /// <param name="text"></param>
        public static Label ShowTips(Control parent, Control ctl, ToolTip tt, int type, string text, Point offset, Size size)
        {
            Label retobj = null;
            // Each target control has one hint label, found among parent's direct children by the
            // name "lab_" plus ctl's name. Repeated calls therefore update that label instead of
            // adding another.
            foreach (Control c in parent.Controls)
            {
                if (c is Label && c.Name == "lab_" + ctl.Name)
                {
                    retobj = (Label)c;
                    break;
                }
            }
            if (retobj == null)
            {
                retobj = new Label();
                retobj.Name = "lab_" + ctl.Name;
                retobj.Padding = new Padding(3);
                // A positive width gives a fixed-width label that stretches with the parent's
                // right edge. The height in size is not used: 25 is set here and then 22 below.
                if (size.Width > 0)
                {
                    retobj.AutoSize = false;
                    retobj.Size = new Size(size.Width, 25);
                    retobj.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                }
                else retobj.AutoSize = true;
                // Placed to the right of ctl plus offset, in parent's coordinates, and only when
                // the label is created. For ctl at Left 10, Width 120, Top 40 with offset (5,2),
                // the label goes to (135,42).
                retobj.Location = new Point(ctl.Left + ctl.Width + offset.X, ctl.Top + offset.Y);
                retobj.Height = 22;
                parent.Controls.Add(retobj);
                retobj.BringToFront(); 
            }
            // Type 0 shows a green check mark and ignores text, 1 a bordered red-on-yellow
            // message, and 2 plain black text. Any other value leaves the previous look and text.
            switch (type)
            {
                case 0:
                    retobj.BorderStyle = BorderStyle.None;
                    retobj.BackColor = Drawing.Color.Transparent;
                    retobj.ForeColor = Drawing.Color.Green;
                    retobj.Text = "√";
                    break;
                case 1:
                    retobj.BorderStyle = BorderStyle.FixedSingle;
                    retobj.BackColor = Drawing.Color.Yellow;
                    retobj.ForeColor = Drawing.Color.Red;
                    retobj.Text = text;
                    break;
                case 2:
                    retobj.BorderStyle = BorderStyle.None;
                    retobj.BackColor = Drawing.Color.Transparent;
                    retobj.ForeColor = Drawing.Color.Black;
                    retobj.Text = text;
                    break;
            }
            // The tooltip text comes from tt.Tag, not from the text argument.
            if (tt != null) tt.SetToolTip(retobj, tt.Tag.ToString());
            Application.DoEvents();
            return retobj;
        }
        /// <summary>
        /// 信息提示框
        /// </summary>
        /// <param name="text"></param>
        public static void ShowMessage(string text)
        {
            MessageBox.Show(text, "提示窗口", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 在指定容器中按名称和类型查找控件
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Control GetFormByName(Control panel, string name, Type type)
        {
            return GetFormEx(panel, name, type);
        }
        /// <summary>
        /// Depth-first search: a direct child matching both the exact runtime type (subclasses
        /// don't match) and the name, case-insensitively, wins; otherwise each child's subtree is
        /// searched in order. With a null type nothing matches and null is returned.
        /// </summary>
        static Control GetFormEx(Control panel, string name, Type type)
        {
            Control retobj = null;
            foreach (Control ctl in panel.Controls)
            {
                if (type != null)
                {
                    if (ctl.GetType().Equals(type))
                    {
                        if (ctl.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase))
                        {
                            retobj = ctl;
                            break;
                        }
                    }
                    if (ctl.Controls.Count == 0) continue;
                    retobj = GetFormEx(ctl, name, type);
                    // Each subtree search overwrites retobj, so a miss resets it to null and the
                    // loop continues; only a real hit stops it.
                    if (retobj != null && retobj.Name.Equals(name, StringComparison.CurrentCultureIgnoreCase)) break;
                }
            }
            return retobj;
        }

        /// <summary>
        /// Returns the first checked RadioButton among the panel's direct children, or null if none
        /// is checked.
        /// </summary>
        public static RadioButton GetPanelRadioBoxSelected(System.Windows.Forms.Panel panel)
        {
            RadioButton retobj = null;
            foreach (Control ctl in panel.Controls)
            {
                if (ctl is RadioButton && ((RadioButton)ctl).Checked)
                {
                    retobj = (RadioButton)ctl;
                    break;
                }
            }
            return retobj;
        }

        public static void SetPanelRadioBoxSelected(System.Windows.Forms.Panel panel, string name)
        {
            foreach (Control ctl in panel.Controls)
            {
                // The name match is exact and case-sensitive. A matching control that is not a
                // RadioButton still ends the search without changes.
                if (ctl.Name == name)
                {
                    if (ctl is RadioButton)
                    {
                        ctl.Visible = true;
                        ((RadioButton)ctl).Checked = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Collects every checked CheckBox among direct children in Controls order; returns an
        /// empty array when none is checked.
        /// </summary>
        public static CheckBox[] GetPanelCheckBoxSelected(System.Windows.Forms.Panel panel)
        {
            List<CheckBox> list = new List<CheckBox>();
            foreach (Control ctl in panel.Controls)
            {
                if (ctl is CheckBox && ((CheckBox)ctl).Checked)
                {
                    list.Add((CheckBox)ctl);
                }
            }
            return list.ToArray();
        }
        /// <summary>
        /// 信息确认框
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static DialogResult ShowMessage(string text, MessageBoxButtons btn)
        {
            // Returns the button the user picked, for example DialogResult.Yes or No with
            // MessageBoxButtons.YesNo.
            return MessageBox.Show(text, "请选择", btn, MessageBoxIcon.Question);
        }
        /// <summary>
        /// 取窗体的父窗体, 直到下一级的
        /// </summary>
        /// <param name="frm"></param>
        /// <returns></returns>
        public static Form GetParentForm(Form frm)
        {
            // Starts from frm's parent, so frm itself is never returned. A form hosted by
            // FillForm2Panel inside a panel of another form yields that form, and a form with no
            // enclosing form yields null.
            Control parent = frm.Parent;
            while (true)
            {
                if (parent == null) return null;
                if (parent is Form) return (Form)parent;
                parent = parent.Parent;
            }
        }
    }
}
