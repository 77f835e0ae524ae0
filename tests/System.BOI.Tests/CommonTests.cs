/*
 * Exercises the CommonForm and CommonLoading helpers through their visible effects. These cover
 * the loading overlay and its removal on dispose, the wait control and per-control tip labels,
 * searching nested panels and radio or check boxes, clamping NumericUpDown values, embedding a
 * form in a panel, scrolling a text box to its end, and delayed and background calls. Each test
 * builds its own controls, so no test depends on another's state.
 */
using System;
using System.BOI.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class CommonTests
{
    [Fact]
    public void LoadingOverlayShowsTextAndGoesOnDispose()
    {
        Panel panel = Host(new Panel { Size = new Size(400, 200) });
        // The overlay adds a label named Loading_Label to the panel, and the using block disposes
        // the overlay at its end.
        using (CommonLoading loading = new CommonLoading(panel, "读取中"))
        {
            Control label = panel.Controls["Loading_Label"];
            Assert.Equal(new Point(35, 61), label.Location);
            // Child index 0 puts the label at the front of the panel's z-order, above the other
            // children.
            Assert.Equal(0, panel.Controls.GetChildIndex(label));
            loading.SetText("完成 50%");
            Assert.Equal("完成 50%", label.Text);
        }
        // Disposing the overlay removes its label from the panel.
        Assert.False(panel.Controls.ContainsKey("Loading_Label"));
    }

    [Fact]
    public void WaitControlAndTipsPerControl()
    {
        Panel panel = Host(new Panel { Size = new Size(400, 200) });
        Control wait = CommonForm.CreateWaitCtl(panel, null, 0, 0);
        Assert.Equal("加载中...", wait.Text);
        // The wait control is centred horizontally: (400 − 248) / 2 = 76.
        Assert.Equal(new Rectangle(76, 41, 248, 59), wait.Bounds);

        TextBox box = new TextBox { Name = "user", Location = new Point(10, 10), Width = 100 };
        panel.Controls.Add(box);
        // Type 0 gives a green tick. The tip sits beside the box at x = 10 + 100 + 5 = 115, level
        // with the box top at y = 10.
        System.Windows.Forms.Label tip = CommonForm.ShowTips(panel, box, null, 0, "", new Point(5, 0), Size.Empty);
        Assert.Equal("√", tip.Text);
        Assert.Equal(Color.Green, tip.ForeColor);
        Assert.Equal(new Point(115, 10), tip.Location);
        // A second call for the same box returns the same label and restyles it. Type 1 shows the
        // message on yellow with a single border.
        Assert.Same(tip, CommonForm.ShowTips(panel, box, null, 1, "必填", Point.Empty, Size.Empty));
        Assert.Equal("必填", tip.Text);
        Assert.Equal(Color.Yellow, tip.BackColor);
        Assert.Equal(BorderStyle.FixedSingle, tip.BorderStyle);
        // Type 2 switches to black text and takes the border away.
        CommonForm.ShowTips(panel, box, null, 2, "说明", Point.Empty, Size.Empty);
        Assert.Equal(Color.Black, tip.ForeColor);
        Assert.Equal(BorderStyle.None, tip.BorderStyle);
    }

    [Fact]
    public void FindingAndSelectingControlsInPanels()
    {
        Panel outer = Host(new Panel()), inner = new Panel();
        TextBox deep = new TextBox { Name = "Deep" };
        inner.Controls.Add(deep);
        outer.Controls.Add(new Button { Name = "deep" });
        outer.Controls.Add(inner);
        // The search goes into the nested panel and matches "Deep" to "deep" regardless of case.
        // It skips the Button named exactly "deep" because that is not a TextBox.
        Assert.Same(deep, CommonForm.GetFormByName(outer, "deep", typeof(TextBox)));
        // A name that matches nothing gives null.
        Assert.Null(CommonForm.GetFormByName(outer, "other", typeof(TextBox)));

        Panel radios = new Panel();
        RadioButton r1 = new RadioButton { Name = "r1", Checked = true }, r2 = new RadioButton { Name = "r2" };
        radios.Controls.AddRange(new Control[] { r1, r2 });
        // r1 starts checked, so selecting r2 by name must leave r2 as the panel's selected radio
        // button.
        CommonForm.SetPanelRadioBoxSelected(radios, "r2");
        Assert.Same(r2, CommonForm.GetPanelRadioBoxSelected(radios));

        Panel checks = new Panel();
        CheckBox c1 = new CheckBox { Checked = true }, c2 = new CheckBox(), c3 = new CheckBox { Checked = true };
        checks.Controls.AddRange(new Control[] { c1, c2, c3 });
        // Only the checked boxes come back, in the panel's child order.
        Assert.Equal(new[] { c1, c3 }, CommonForm.GetPanelCheckBoxSelected(checks));
    }

    [Fact]
    public void NumericFormsAndTextBoxHelpers()
    {
        NumericUpDown nd = new NumericUpDown { Minimum = 1, Maximum = 10 };
        // Values outside Minimum..Maximum are clamped: 15 becomes 10 and −3 becomes 1.
        CommonForm.SetNumericUpDown(nd, 15);
        Assert.Equal(10, nd.Value);
        CommonForm.SetNumericUpDown(nd, -3);
        Assert.Equal(1, nd.Value);
        CommonForm.SetNumericUpDown(nd, 4);
        Assert.Equal(4, nd.Value);

        Panel panel = Host(new Panel());
        // A random suffix gives each run a unique form name.
        System.BOI.Forms.Form child = new System.BOI.Forms.Form { Name = "Child" + Guid.NewGuid().ToString("N") };
        // The form becomes a docked-fill child of the panel, and the third argument is stored in
        // its Tag.
        CommonForm.FillForm2Panel(panel, child, "extra");
        Assert.Same(panel, child.Parent);
        Assert.Equal(DockStyle.Fill, child.Dock);
        Assert.Equal("extra", child.Tag);
        Assert.Same(panel.FindForm(), CommonForm.GetParentForm(child));

        TextBox log = Host(new TextBox { Multiline = true, Text = "a\r\nb\r\nc" });
        CommonForm.TextBox_ScrollEnd(log);
        // The caret moves to the end of the text.
        Assert.Equal(log.Text.Length, log.SelectionStart);
    }

    [Fact]
    public void DelayedAndBackgroundCallsComeBack()
    {
        object delayed = null, background = null;
        int uiThread = Thread.CurrentThread.ManagedThreadId, workThread = uiThread;
        ManualResetEvent done = new ManualResetEvent(false), second = new ManualResetEvent(false);
        Stopwatch watch = Stopwatch.StartNew();
        // Asks for the callback to run with "later" after 100 ms.
        CommonForm.ThreadFormLoadTimer(p => delayed = p, "later", 100);
        // The callback records its thread id and signals done, so the test can check it ran off
        // the UI thread.
        CommonForm.ThreadWork(new Panel(), p => { background = p; workThread = Thread.CurrentThread.ManagedThreadId; done.Set(); }, "work", 0);
        // A second job started right after the first must also complete.
        CommonForm.ThreadWork(new Panel(), p => second.Set(), "again", 0);
        while (delayed == null && watch.ElapsedMilliseconds < 5000) CommonForm.Sleep(50);
        Assert.Equal("later", delayed);
        Assert.True(watch.ElapsedMilliseconds >= 100);
        Assert.True(done.WaitOne(5000));
        Assert.True(second.WaitOne(5000));
        Assert.Equal("work", background);
        Assert.NotEqual(uiThread, workThread);
    }
}
