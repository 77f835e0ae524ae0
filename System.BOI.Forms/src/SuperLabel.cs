/*
 * Draws label text that contains inline tags such as <color:...>, <bgcolor:...>, <b>, <i> and
 * <click:...>, each closed by a slash form, and records where each clickable run was drawn.
 * OnPaint parses the whole text again on every paint. It draws run after run while tracking a pen
 * position, the current font, the brushes and the link action, and it refills LRect, which
 * OnMouseMove and OnMouseDown later hit-test. A press on a recorded run raises OnClickLink; a
 * press elsewhere is passed to the enclosing form as a WM_SYSCOMMAND message. With AutoSize2 on,
 * the label resizes to the painted extent; with it off, long lines wrap at the right padding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

namespace System.BOI.Forms
{
    public class SuperLabel : Label
    {
        /// <summary>
        /// Raised from OnMouseDown with a LinkLabel.Link whose Name is the segment's visible text,
        /// whose Description is the action written after "click:", and whose LinkData is the
        /// segment's RectangleF.
        /// </summary>
        [Browsable(true), Category("BOI"), Description("点击链接")]
        public event LinkLabelLinkClickedEventHandler OnClickLink;
        /// <summary>
        /// Hit-test areas for link segments. The list is cleared and rebuilt on every paint, so it
        /// reflects only the latest layout and is empty before the first paint.
        /// </summary>
        private List<LinkRect> LRect = new List<LinkRect>();

        /// <summary>
        /// Added to Font.Height when stepping to the next line; the default of -2 places lines two
        /// pixels closer than the font height.
        /// </summary>
        private int lineDistance = -2;
        /// <summary>
        /// When true, the label resizes itself in OnPaint to fit the text and no wrapping happens;
        /// when false, the size is left alone and text wraps at the right padding.
        /// </summary>
        private bool autoSize2 = true;
        private bool linkUnderLine = true;
        public SuperLabel()
        {
            // The inherited AutoSize is switched off, so the size changes only through the
            // AutoSize2 code in OnPaint.
            this.AutoSize = false;
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            LinkRect r = this.GetLinkRect(e.Location);
            // A press inside a link segment is handled completely here: the event fires if anyone
            // subscribed, and base.OnMouseDown is skipped.
            if (r != null)
            {
                if (OnClickLink != null)
                {
                    LinkLabel.Link link = new LinkLabel.Link();
                    link.Name = r.Text;
                    link.Description = r.Action;
                    link.LinkData = r.Rect;
                    OnClickLink(this, new LinkLabelLinkClickedEventArgs(link, e.Button));
                }
                return;
            }
            // Walks up the Parent chain to the nearest Form. Inside this namespace, Form names
            // System.BOI.Forms.Form, so a label on a plain Windows Forms form finds none and
            // returns before base.OnMouseDown.
            Control ctrl = this;
            do
            {
                ctrl = ctrl.Parent;
            } while (ctrl != null && !(ctrl is Form));
            Form fm = (Form)ctrl;
            if (fm == null)
                return;
            // Mouse capture is released first, then WM_SYSCOMMAND with SC_DRAGMOVE is sent to the
            // form's handle.
            System.BOI.Common.Win32.ReleaseCapture();
            System.BOI.Common.Win32.SendMessage(fm.Handle, System.BOI.Common.Win32.WM_SYSCOMMAND, System.BOI.Common.Win32.SC_DRAGMOVE, 0);
            base.OnMouseDown(e);
            // After base handling, a Panel parent receives focus.
            if (this.Parent is Panel)
            {
                this.Parent.Focus();
            }
        }
        /// <summary>
        /// Returns the first recorded segment that contains the point, or null. The Point converts
        /// implicitly to PointF for RectangleF.Contains.
        /// </summary>
        private LinkRect GetLinkRect(Point p)
        {
            foreach (LinkRect r in this.LRect)
            {
                if (r.Rect.Contains(p))
                {
                    return r;
                }
            }
            return null;
        }
        /// <summary>
        /// Shows the hand cursor over link segments, using the rectangles from the last paint.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (GetLinkRect(e.Location) == null)
            {
                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.Hand;
            }
            base.OnMouseMove(e);
        }
        /// <summary>
        /// Each option setter invalidates the control, so the next OnPaint lays the text out again
        /// with the new value.
        /// </summary>
        public int LineDistance
        {
            get { return lineDistance; }
            set
            {
                lineDistance = value;
                this.Invalidate();
            }
        }
        public bool AutoSize2
        {
            get { return autoSize2; }
            set
            {
                autoSize2 = value;
                this.Invalidate();
            }
        }
        public bool LinkUnderLine
        {
            get { return linkUnderLine; }
            set
            {
                linkUnderLine = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// One drawn piece of a link: its bounds, the text drawn in it and the action from its
        /// click tag. A link wrapped over several lines produces one entry per line, all with the
        /// same action.
        /// </summary>
        class LinkRect
        {
            public RectangleF Rect;
            public string Text;
            public string Action;
            public LinkRect(RectangleF rect, string text, string action)
            {
                this.Rect = rect;
                this.Text = text;
                this.Action = action;
            }
        }

        /// <summary>
        /// Turns a tag value into a colour. "#rgb" and "#rrggbb" are read as hex; anything else
        /// goes to Color.FromName. In the short form each digit stands for the doubled digit, so
        /// "#f00" gives (255,0,0). Hex of any other length leaves all components at 0 (black), as
        /// does a digit that fails TryParse. An empty value returns black.
        /// </summary>
        private Color ConvertColor(string cstr)
        {
            Color ret = Color.Black;
            if (cstr.Length == 0) return ret;
            if (cstr[0] == '#')
            {
                int r = 0, g = 0, b = 0;
                if (cstr.Length == 4)
                {
                    int.TryParse(cstr.Substring(1, 1), NumberStyles.HexNumber, null, out r);
                    int.TryParse(cstr.Substring(2, 1), NumberStyles.HexNumber, null, out g);
                    int.TryParse(cstr.Substring(3, 1), NumberStyles.HexNumber, null, out b);
                    r *= 17;
                    g *= 17;
                    b *= 17;
                }
                else if (cstr.Length == 7)
                {
                    int.TryParse(cstr.Substring(1, 2), NumberStyles.HexNumber, null, out r);
                    int.TryParse(cstr.Substring(3, 2), NumberStyles.HexNumber, null, out g);
                    int.TryParse(cstr.Substring(5, 2), NumberStyles.HexNumber, null, out b);
                }
                ret = System.Drawing.Color.FromArgb(r, g, b);
            }
            else
            {
                ret = System.Drawing.Color.FromName(cstr);
            }
            return ret;
        }

        /// <summary>
        /// Strips every &lt;...&gt; tag and returns the text left over, e.g.
        /// "a&lt;b&gt;c&lt;/b&gt;" gives "ac". Each pass keeps the text before the next '&lt;' and
        /// then drops everything through the following '&gt;'; a '&lt;' with no later '&gt;' is kept
        /// as text.
        /// </summary>
        public static string ClearFormat(string txt)
        {
            string ret = "";
            string t = txt;
            while (true)
            {
                int p = t.IndexOf('<');
                if (p <= -1) break;
                ret += t.Substring(0, p);
                t = t.Substring(p);
                p = t.IndexOf('>');
                if (p > 0) t = t.Substring(p + 1);
                else break;
            }
            ret += t;
            return ret;
        }
        /// <summary>
        /// One pass over a working copy of Text. A tag at the front of s changes the font, the
        /// brushes or the link state; anything else is drawn as a run up to the next '&lt;'. Any
        /// exception falls back to the base Label painting.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                string s = this.Text;
                Font fnt = this.Font;
                SolidBrush forebrush = new SolidBrush(this.ForeColor);
                SolidBrush backBrush = new SolidBrush(this.BackColor);

                int p;
                System.Drawing.PointF pt;
                // pt is the pen position for the next piece, starting at the top-left corner
                // inside the padding.
                pt = new PointF(this.Padding.Left, this.Padding.Top);
                int i;
                // w holds the rightmost edge reached so far and is used only for AutoSize2.
                float w = 0;
                string link = "";
                StringFormat fmt = new StringFormat();
                // Link areas from the previous paint are dropped before the new layout.
                LRect.Clear();

                //判断标签太窄
                if (!autoSize2 && g.MeasureString("测", fnt).Width > this.Width - this.Padding.Left - this.Padding.Right)
                {
                    // With AutoSize2 off, when even one wide character does not fit between the
                    // paddings, nothing is drawn and LRect stays empty.
                    return;
                }
                while (true)
                {
                    if (s.Length == 0) break;
                    if (s[0] == '<' && s.IndexOf('>') > 0)
                    {
                        p = s.IndexOf('>');
                        if (p > 0)
                        {
                            // cmd is the trimmed tag body, e.g. "<color:#f00>" gives "color:#f00".
                            // The tag is removed from s before it is interpreted, so an unknown
                            // tag is simply dropped.
                            string cmd = s.Substring(1, p - 1).Trim();
                            s = s.Remove(0, p + 1);
                            if (cmd.Length > 0)
                            {
                                bool hasForward = false;
                                // A closing tag becomes its name plus ':' so that it matches the
                                // same prefix tests as the opening form; "</color>" becomes
                                // "color:", and hasForward marks it as a close.
                                if (cmd[0] == '/')
                                {
                                    hasForward = true;
                                    cmd = cmd.Substring(1) + ":";
                                }
                                // A one-letter opening tag gets ":OK", so "<b>" becomes "b:OK" and
                                // has a non-empty value below. "</b>" has already become "b:",
                                // which is two characters, so it is not changed.
                                if (cmd.Length == 1) cmd += ":OK";
                                if (cmd.StartsWith("click:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Closing a link clears the action and rebuilds the font from
                                    // the control's Font. Bold and italic are kept and underline
                                    // is dropped.
                                    if (hasForward)
                                    {
                                        link = "";
                                        FontStyle ftnew = FontStyle.Regular;
                                        if (fnt.Bold) ftnew |= FontStyle.Bold;
                                        if (fnt.Italic) ftnew |= FontStyle.Italic;
                                        fnt = new Font(this.Font, ftnew);
                                    }
                                    else
                                    {
                                        // Opening a link keeps the current styles and adds
                                        // underline when LinkUnderLine is set. The action is the
                                        // text after "click:", e.g. "<click:open>" gives "open";
                                        // "<click:>" leaves it empty, so no link areas are
                                        // recorded.
                                        if (this.linkUnderLine)
                                        {
                                            FontStyle ftnew = FontStyle.Underline;
                                            if (fnt.Bold) ftnew |= FontStyle.Bold;
                                            if (fnt.Italic) ftnew |= FontStyle.Italic;
                                            fnt = new Font(fnt, ftnew);
                                        }
                                        link = cmd.Substring(6).Trim();
                                    }
                                }
                                else if (cmd.StartsWith("color:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    string cstr = cmd.Substring(6).Trim();
                                    // Closing the tag, or giving an empty value, restores
                                    // ForeColor. Colours do not nest, so any close returns to the
                                    // control's default.
                                    if (hasForward || cstr.Length == 0)
                                    {
                                        forebrush = new SolidBrush(this.ForeColor);
                                    }
                                    else
                                    {
                                        forebrush = new SolidBrush(ConvertColor(cstr));
                                    }
                                }
                                else if (cmd.StartsWith("bgcolor:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    string cstr = cmd.Substring(8).Trim();
                                    if (hasForward || cstr.Length == 0)
                                    {
                                        // Background works the same way and falls back to
                                        // BackColor.
                                        backBrush = new SolidBrush(this.BackColor);
                                    }
                                    else
                                    {
                                        backBrush = new SolidBrush(ConvertColor(cstr));
                                    }
                                }
                                else if (cmd.StartsWith("b:", StringComparison.CurrentCultureIgnoreCase))//B打开下，/B关闭
                                {
                                    // Bold is rebuilt from the control's Font with the current
                                    // italic and underline carried over. An empty value such as
                                    // "<b:>" turns bold off, just as "</b>" does.
                                    string cstr = cmd.Substring(2).Trim();
                                    FontStyle ftnew = FontStyle.Bold;
                                    if (hasForward || cstr.Length == 0)
                                    {
                                        ftnew = FontStyle.Regular;
                                    }
                                    if (fnt.Italic) ftnew |= FontStyle.Italic;
                                    if (fnt.Underline) ftnew |= FontStyle.Underline;
                                    fnt = new Font(this.Font, ftnew);
                                }
                                else if (cmd.StartsWith("i:", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Italic mirrors bold, carrying over the current bold and
                                    // underline.
                                    string cstr = cmd.Substring(2).Trim();
                                    FontStyle ftnew = FontStyle.Italic;
                                    if (hasForward || cstr.Length == 0)
                                    {
                                        ftnew = FontStyle.Regular;
                                    }
                                    if (fnt.Bold) ftnew |= FontStyle.Bold;
                                    if (fnt.Underline) ftnew |= FontStyle.Underline;
                                    fnt = new Font(this.Font, ftnew);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A plain text run reaches up to the next '<', or to the end when none is
                        // left. Here p is 0 only for a '<' with no later '>', and then the rest
                        // is drawn as text.
                        p = s.IndexOf('<');
                        string txt;
                        if (p > 0)
                        {
                            txt = s.Substring(0, p);
                            s = s.Substring(p);
                        }
                        else
                        {
                            txt = s;
                            s = "";
                        }
                        // Each Environment.NewLine starts a new line. isnew is false only for the
                        // first piece, so that piece continues on the current line after any
                        // earlier run.
                        string[] subtxt = txt.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
                        bool isnew = false;
                        for (i = 0; i < subtxt.Length; i++)//每个小段单行
                        {
                            if (isnew)
                            {
                                // A new line restarts at the left padding and moves down by the
                                // control's Font.Height plus LineDistance, not by the height of
                                // the current run font.
                                pt.X = this.Padding.Left;
                                pt.Y += this.Font.Height + lineDistance;
                            }
                            string piece = subtxt[i];
                            SizeF size = g.MeasureString(subtxt[i], fnt);

                            #region 自动调整大小
                            // Wrapping happens only when AutoSize2 is off. mlen starts as a
                            // proportional estimate of how many characters fit; for example, 60 px
                            // left for a 20-character piece measuring 120 px gives 10. It is then
                            // reduced while the measured width still overflows.
                            if (!autoSize2)
                            {
                                int rightp = this.Width - this.Padding.Right;
                                if (size.Width + pt.X > rightp)
                                {
                                    int mlen = (int)((rightp - pt.X) * subtxt[i].Length / size.Width);
                                    if (mlen < 0 || mlen >= subtxt[i].Length) mlen = subtxt[i].Length - 1;
                                    // When no character fits in the space left, i is stepped back
                                    // so the same piece is tried again from a new line.
                                    if (mlen == 0)
                                    {
                                        i--;
                                        isnew = true;
                                        continue;
                                    }
                                    while (size.Width + pt.X > rightp)
                                    {
                                        size = g.MeasureString(subtxt[i].Substring(0, mlen), fnt);
                                        mlen--;
                                        if (mlen <= 0) break;
                                    }
                                    // When the loop ends at no characters, a first character that
                                    // does not fit moves the piece to a new line; otherwise, or at
                                    // the line start, that one character is drawn.
                                    if (mlen <= 0)
                                    {
                                        if (size.Width + pt.X > rightp && pt.X > this.Padding.Left)
                                        {
                                            i--;
                                            isnew = true;
                                            continue;
                                        }
                                        mlen = 1;
                                    }
                                    // When the character right after the cut is one of these ASCII
                                    // or full-width punctuation marks, it is kept on this line
                                    // rather than starting the next one.
                                    if (subtxt[i][mlen] == '，' || subtxt[i][mlen] == ',' || subtxt[i][mlen] == '。' || subtxt[i][mlen] == '.' || subtxt[i][mlen] == '！' || subtxt[i][mlen] == '!' || subtxt[i][mlen] == '？' || subtxt[i][mlen] == '?' || subtxt[i][mlen] == '、' || subtxt[i][mlen] == ';' || subtxt[i][mlen] == '；' || subtxt[i][mlen] == '：' || subtxt[i][mlen] == ':')
                                    {
                                        mlen++;
                                    }
                                    // The prefix that fits is drawn now and the remainder replaces
                                    // subtxt[i]. Stepping i back makes the loop handle the
                                    // remainder next, on a new line.
                                    if (mlen > 0)
                                    {
                                        piece = subtxt[i].Substring(0, mlen);
                                        size = g.MeasureString(piece, fnt);
                                        subtxt[i] = subtxt[i].Substring(mlen);
                                        i--;
                                    }
                                }
                            }
                            #endregion

                            // Every later piece of this run starts on a new line.
                            isnew = true;
                            // Each drawn piece inside a link is recorded with its exact measured
                            // bounds for hit-testing.
                            if (link.Length > 0)
                            {
                                LRect.Add(new LinkRect(new RectangleF(pt, size), piece, link));
                            }
                            if (backBrush.Color != Color.Transparent)
                            {
                                e.Graphics.FillRectangle(backBrush, new RectangleF(pt, size));
                            }
                            e.Graphics.DrawString(piece, fnt, forebrush, pt);
                            pt.X += size.Width;
                            if (autoSize2 && w < pt.X) w = pt.X;
                        }
                    }
                }
                // Size is the text extent plus the right and bottom padding plus a 3 px margin; w
                // and pt.Y already hold the left and top padding. For example, w = 100 with 2 px
                // right padding gives a width of 105. Height runs from the last line's top plus one
                // Font.Height.
                if (autoSize2)
                {
                    int wn = (int)w + this.Padding.Right + 3;
                    if (this.Width != wn) this.Width = wn;
                    int hn = (int)pt.Y + this.Font.Height + this.Padding.Bottom + 3;
                    if (this.Height != hn) this.Height = hn;
                }
            }
            catch (Exception)
            {
                // If custom painting fails, the plain Label drawing of the raw Text is used, and
                // that text still contains its tags.
                base.OnPaint(e);
            }
        }
    }
}
