/*
 * Tests the window bookkeeping of the BOI form, its script bridge and the PanelWindow control. A
 * form's bounds are saved when a resize ends or when a size message follows a state change. A form
 * opened later with the same Name gets those bounds back, and each further open copy is shifted
 * down and right by 10 pixels. G_htFormOpened counts the open forms for each name. Every window
 * test uses a fresh GUID name, so saved entries from other runs can't match.
 */
using System;
using System.BOI.Common;
using System.BOI.Forms;
using System.Drawing;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class FormTests
{
    /// <summary>
    /// Echoes "func(param)" so the test can see exactly which name and argument arrived through
    /// ScriptManager.
    /// </summary>
    class ScriptForm : System.BOI.Forms.Form
    {
        public override object JSFunc(WebBrowser web, string func, string param)
        {
            return func + "(" + param + ")";
        }
    }

    /// <summary>
    /// DoEvents runs the messages queued by Show before callers read Bounds or the open counter.
    /// </summary>
    static System.BOI.Forms.Form Open(string name)
    {
        System.BOI.Forms.Form f = new System.BOI.Forms.Form { Name = name };
        f.Show();
        Application.DoEvents();
        return f;
    }

    [Fact]
    public void SavedBoundsRestoreAndFurtherInstancesCascade()
    {
        string name = "F" + Guid.NewGuid().ToString("N");
        System.BOI.Forms.Form first = Open(name);
        Press(first, 5, 5);
        first.Bounds = new Rectangle(100, 120, 300, 200);
        // Called by reflection, because assigning Bounds in code does not raise ResizeEnd.
        Call(first, "OnResizeEnd", EventArgs.Empty);
        first.Close();
        Assert.False(System.BOI.Forms.Form.G_htFormOpened.ContainsKey(name));

        System.BOI.Forms.Form again = Open(name), second = Open(name);
        Assert.Equal(new Rectangle(100, 120, 300, 200), again.Bounds);
        // The second copy is offset by 10 on each axis: 100+10=110 and 120+10=130, with the
        // 300x200 size unchanged.
        Assert.Equal(new Rectangle(110, 130, 300, 200), second.Bounds);
        Assert.Equal(2, System.BOI.Forms.Form.G_htFormOpened[name]);
        second.Close();
        Assert.Equal(1, System.BOI.Forms.Form.G_htFormOpened[name]);
        again.Close();
    }

    static void SendSize(System.BOI.Forms.Form f)
    {
        // Runs a WM_SIZE message straight through WndProc, with zero handle and parameters.
        Call(f, "WndProc", Message.Create(IntPtr.Zero, Win32.WM_SIZE, IntPtr.Zero, IntPtr.Zero));
    }

    [Fact]
    public void StateChangeSavesOnSizeAndMaximizedKeepsRestoreBounds()
    {
        string name = "F" + Guid.NewGuid().ToString("N");
        System.BOI.Forms.Form f = Open(name);
        f.Bounds = new Rectangle(40, 50, 200, 150);
        SendSize(f);
        // While the state is unchanged, a size message saves nothing, so the load falls back to
        // its "" default.
        Assert.Equal("", INI.Load("FormSize", name, ""));
        f.lastState = FormWindowState.Minimized;
        SendSize(f);
        // The saved string is the state number, then x, y, width and height; 0 is
        // FormWindowState.Normal.
        Assert.Equal("0,40,50,200,150", INI.Load("FormSize", name, ""));
        f.Close();

        // This form is never shown, and it reports 900x700 maximized bounds.
        System.BOI.Forms.Form max = new System.BOI.Forms.Form { Name = name, WindowState = FormWindowState.Maximized, Bounds = new Rectangle(0, 0, 900, 700) };
        SendSize(max);
        // Only the state changes, to 2 (Maximized); the earlier 40,50,200,150 is kept as the size
        // to restore.
        Assert.Equal("2,40,50,200,150", INI.Load("FormSize", name, ""));
        f = Open(name);
        Assert.Equal(FormWindowState.Maximized, f.lastState);
        // Reopening reads state 2 back into lastState and puts the saved rectangle in
        // RestoreBounds.
        Assert.Equal(new Rectangle(40, 50, 200, 150), f.RestoreBounds);
        f.Close();
    }

    [Fact]
    public void ScriptCallReachesJSFunc()
    {
        ScriptForm f = new ScriptForm();
        WebBrowser web = Host(new WebBrowser(), f);
        // The test expects InitWebBrowser to turn on script error suppression.
        CommonForm.InitWebBrowser(web);
        web.ObjectForScripting = new ScriptManager(f, web);
        Assert.True(web.ScriptErrorsSuppressed);
        Assert.Equal("save(1)", ((ScriptManager)web.ObjectForScripting).WinForm("save", "1"));
        f.Close();
    }

    [Fact]
    public void PanelWindowCloseImageAndDrag()
    {
        PanelWindow panel = Host(new PanelWindow { Size = new Size(200, 100), Title = "标题" });
        Bitmap bmp = Paint(panel);
        // The point (150,15) lies in the title strip, which is expected to be DodgerBlue, and
        // (0,50) on the left edge, expected to be Gray.
        Assert.Equal(Color.DodgerBlue.ToArgb(), bmp.GetPixel(150, 15).ToArgb());
        Assert.Equal(Color.Gray.ToArgb(), bmp.GetPixel(0, 50).ToArgb());

        bool cancel = true;
        int closes = 0;
        panel.OnClose += (s, e) => { closes++; e.Cancel = cancel; };
        // Pressing in the body, with and without a MoveHandle, must never raise OnClose.
        Press(panel, 100, 50);
        panel.MoveHandle = panel.FindForm().Handle;
        Press(panel, 100, 50);
        Assert.Equal(0, closes);
        // The point (190,10) is the top-right corner of the 200-wide panel; the first press there
        // is cancelled, so the panel stays visible.
        Press(panel, 190, 10);
        Assert.Equal(1, closes);
        Assert.True(panel.Visible);
        cancel = false;
        Press(panel, 190, 10);
        Assert.False(panel.Visible);
    }
}
