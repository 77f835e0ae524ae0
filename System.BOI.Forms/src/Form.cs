/*
 * Base form and browser script bridge. ScriptManager is COM-visible, so a page in a WebBrowser can
 * call WinForm, which passes the call on to the form's overridable JSFunc. The Form subclass
 * counts open instances per Name in a shared static table. It restores and cascades its bounds
 * from the INI section "FormSize" on load, saves them when a resize ends or the window state
 * changes, and starts a drag when its surface is pressed.
 */
using System;
using System.Windows.Forms;
using System.BOI.Common;
using System.Collections;

namespace System.BOI.Forms
{
    /// <summary>
    /// Script calls reach the form only through WinForm, which returns whatever JSFunc returns.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class ScriptManager
    {
        Form form;
        WebBrowser webbrowser;
        public ScriptManager(Form frm, WebBrowser web)
        {
            form = frm;
            webbrowser = web;
        }
        public object WinForm(string func, string param)
        {
            return form.JSFunc(webbrowser, func, param);
        }
    }

    public class Form : System.Windows.Forms.Form
    {
        /// <summary>
        /// Count of open instances for each form Name, shared by all forms. OnLoad increments it;
        /// OnClosed decrements it and removes the entry when it reaches zero.
        /// </summary>
        public static Hashtable G_htFormOpened = new Hashtable();
        /// <summary>
        /// Window state at the last save. WndProc compares against it so that WM_SIZE saves only on
        /// a real state change.
        /// </summary>
        public FormWindowState lastState;
        /// <summary>
        /// Lets borderless forms save their bounds; forms with other border styles always save.
        /// </summary>
        public bool SavePostion;
        public override System.Drawing.Color BackColor
        {
            // The getter always reports WhiteSmoke, whatever was assigned, while the setter still
            // passes the value to the base.
            get
            {
                return System.Drawing.Color.WhiteSmoke;
            }
            set
            {
                base.BackColor = value;
            }
        }
        /// <summary>
        /// CallFunction and JSFunc are hooks for subclasses; the base versions do nothing and
        /// return null.
        /// </summary>
        public virtual object CallFunction(string func, params object[] objs)
        {
            return null;
        }
        public virtual object CallFunction(string func, ref object obj, params object[] objs)
        {
            return null;
        }
        public virtual object JSFunc(WebBrowser web, string func, string param)
        {
            return null;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Win32.ReleaseCapture();
            // Any press on the form's own surface releases capture and sends SC_DRAGMOVE.
            Win32.SendMessage(this.Handle, Win32.WM_SYSCOMMAND, Win32.SC_DRAGMOVE, 0);
            base.OnMouseDown(e);
        }
        protected override void OnLoad(EventArgs e)
        {
            // This instance is counted before restoring, so the first open instance gets 1.
            int frmopen = 0;
            if (G_htFormOpened.ContainsKey(this.Name)) frmopen = (int)G_htFormOpened[this.Name];
            frmopen++;
            G_htFormOpened[this.Name] = frmopen;
            string wsize = INI.Load("FormSize", this.Name, "");
            // The stored format is "state,left,top,width,height". With fewer than five fields the
            // form is centred instead.
            string[] sz = wsize.Split(',');
            if (sz.Length >= 5)
            {
                // Bounds are restored only for sizable or borderless forms.
                if (this.FormBorderStyle == FormBorderStyle.None || this.FormBorderStyle == FormBorderStyle.Sizable || this.FormBorderStyle == FormBorderStyle.SizableToolWindow)
                {
                    FormWindowState wsta = (FormWindowState)CommonFunction.tInt32(sz[0]);
                    this.lastState = wsta;
                    this.Location = new System.Drawing.Point(CommonFunction.tInt32(sz[1]), CommonFunction.tInt32(sz[2]));
                    this.Size = new System.Drawing.Size(CommonFunction.tInt32(sz[3]), CommonFunction.tInt32(sz[4]));
                    this.PerformLayout();
                    // A saved Minimized state is kept in lastState but not applied.
                    if (wsta == FormWindowState.Minimized)
                    {
                    }
                    else if (wsta == FormWindowState.Maximized)
                    {
                        this.WindowState = wsta;
                    }
                    else
                    {
                        this.WindowState = wsta;
                    }
                }
                else
                {
                    this.StartPosition = FormStartPosition.CenterScreen;
                }
            }
            else
            {
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            // Further instances with the same Name are offset by 10 px for each earlier instance,
            // so the third moves +20 on Top and Left.
            if (frmopen > 1)
            {
                frmopen--;
                frmopen *= 10;
                this.Top += frmopen;
                this.Left += frmopen;
            }
            base.OnLoad(e);
        }
        protected override void OnClosed(EventArgs e)
        {
            if (G_htFormOpened.ContainsKey(this.Name))
            {
                // The stored value is a boxed int, so Equals(0) is true once the last instance
                // closes.
                G_htFormOpened[this.Name] = (int)G_htFormOpened[this.Name] - 1;
                if (G_htFormOpened[this.Name].Equals(0)) G_htFormOpened.Remove(this.Name);
            }
            base.OnClosed(e);
        }
        private void SaveWindowSize()
        {
            // Minimized windows, and positions with left below -5000, are not saved. A window
            // pushed fully off the top or left is reset to 0, and sizes are kept at 50 px or more.
            if (this.WindowState == FormWindowState.Minimized) return;
            if (this.FormBorderStyle == FormBorderStyle.None && !SavePostion) return;
            int l = this.Location.X, t = this.Location.Y;
            int w = this.Size.Width, h = this.Size.Height;
            if (l < -5000) return;
            string wsize = INI.Load("FormSize", this.Name, "");
            if (l < -w) l = 0;
            if (t < -h) t = 0;
            if (w < 50) w = 50;
            if (h < 50) h = 50;
            // While maximized, only the state field changes and the restore bounds already in the
            // INI are kept, so a later restore uses the size from before maximizing.
            if (this.WindowState == FormWindowState.Maximized)
            {
                string[] sz1 = wsize.Split(',');
                if (sz1.Length >= 5)
                {
                    wsize = ((int)this.WindowState).ToString() + "," + sz1[1] + "," + sz1[2] + "," + sz1[3] + "," + sz1[4];
                }
                else
                {
                    wsize = ((int)this.WindowState).ToString() + "," + l + "," + t + "," + w + "," + h;
                }
            }
            else
            {
                wsize = ((int)this.WindowState).ToString() + "," + l + "," + t + "," + w + "," + h;
            }
            lastState = this.WindowState;
            INI.Save("FormSize", this.Name, wsize);
        }
        protected override void OnResizeEnd(EventArgs e)
        {
            this.SaveWindowSize();
            base.OnResizeEnd(e);
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                // Maximize and restore arrive as WM_SIZE without a ResizeEnd. Comparing with
                // lastState avoids a write on every size step.
                case Win32.WM_SIZE:
                    if (lastState != this.WindowState)
                    {
                        this.SaveWindowSize();
                    }
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
