/*
 * Tests line spacing on the BOI Label and the tag markup of SuperLabel. The tags are b, i, color,
 * bgcolor and click. ClearFormat strips them and keeps their text. When painted, colour tags give
 * their exact colours and bold makes a run wider. A click tag becomes a link that raises
 * OnClickLink, with the link text as Name and the tag's argument as Description. With AutoSize2
 * on, the label grows to fit one line; otherwise the text wraps inside a fixed size.
 */
using System.BOI.Forms;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class LabelTests
{
    /// <summary>
    /// A large bold font gives thick black glyphs and tall lines that are easy to measure in
    /// pixels.
    /// </summary>
    static readonly Font Big = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold);

    /// <summary>
    /// Scans rows from the bottom up and returns the first row holding a pixel with red below 100,
    /// which is the bottom of the lowest black glyph on white. It returns -1 if there is none.
    /// </summary>
    static int LowestInk(Bitmap bmp)
    {
        for (int y = bmp.Height - 1; y >= 0; y--)
            for (int x = 0; x < bmp.Width; x++)
                if (bmp.GetPixel(x, y).R < 100) return y;
        return -1;
    }

    [Fact]
    public void LineDistanceMovesTheSecondLine()
    {
        // "H\nH" makes two lines, and the 120-pixel height leaves room to push the second one
        // down.
        System.BOI.Forms.Label label = Host(new System.BOI.Forms.Label { AutoSize = false, Size = new Size(80, 120), Font = Big, BackColor = Color.White, ForeColor = Color.Black, Text = "H\nH", isLineDistance = true });
        int near = LowestInk(Paint(label));
        label.LineDistance = 20;
        // The gap must add exactly LineDistance pixels: if the first paint ends at row 70, the
        // second must end at row 90.
        Assert.Equal(near + 20, LowestInk(Paint(label)));
        label.isLineDistance = false;
        // This paint only checks that drawing with spacing turned off doesn't throw.
        Paint(label);
    }

    [Fact]
    public void ClearFormatDropsTags()
    {
        Assert.Equal("a bold link.", SuperLabel.ClearFormat("a <b>bold</b> <color:#f00><click:go>link</click></color>."));
        // The lone "<" starts no tag and must stay as text.
        SuperLabel plain = new SuperLabel { AutoSize2 = false, Width = 300, Text = "1 < 2" };
        // Both calls run on pool threads with a five-second wait, so an input that never finishes
        // fails the test instead of blocking it.
        Task<string> cleared = Task.Run(() => SuperLabel.ClearFormat(plain.Text));
        Task painted = Task.Run(() => Call(plain, "OnPaint", new PaintEventArgs(Graphics.FromImage(new Bitmap(300, 30)), plain.ClientRectangle)));
        Assert.True(cleared.Wait(5000) && painted.Wait(5000));
        Assert.Equal("1 < 2", cleared.Result);
    }

    [Fact]
    public void ColourTagsPaintTheirColours()
    {
        // The colour tags accept short hex such as #f00 and named colours such as Blue.
        SuperLabel label = Host(new SuperLabel { Font = Big, BackColor = Color.White, Width = 300, Text = "<color:#f00>WW</color><bgcolor:#00ff00>  </bgcolor><color:Blue>WW</color>" });
        Bitmap bmp = Paint(label);
        // Each pure colour only has to appear somewhere, because antialiasing blends the glyph
        // edges.
        Assert.True(Has(bmp, c => c.R == 255 && c.G == 0 && c.B == 0));
        Assert.True(Has(bmp, c => c.R == 0 && c.G == 255 && c.B == 0));
        Assert.True(Has(bmp, c => c.R == 0 && c.G == 0 && c.B == 255));
    }

    [Fact]
    public void BoldTagWidensItsRun()
    {
        // Both labels are painted before their widths are compared, so the sizes come from the
        // drawn text.
        SuperLabel plain = Host(new SuperLabel { Text = "WWWWWWWWWW" }), bold = Host(new SuperLabel { Text = "<i><b>WWWWWWWWWW</b></i>" });
        Paint(plain);
        Paint(bold);
        Assert.True(bold.Width > plain.Width);
    }

    [Fact]
    public void PressOnLinkRaisesOnClickLink()
    {
        SuperLabel label = Host(new SuperLabel { Font = Big, Width = 300, Text = "<click:open>here</click> and plain text" });
        Paint(label);
        LinkLabel.Link got = null;
        label.OnClickLink += (s, e) => got = e.Link;
        // Hovering at (8,8), over "here", is expected to show the hand cursor.
        Ui.Call(label, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 8, 8, 0));
        Assert.Equal(Cursors.Hand, label.Cursor);
        // A press near the right end lands on plain text and must not raise a link.
        Press(label, label.Width - 4, 8);
        Assert.Null(got);
        Press(label, 8, 8);
        Assert.Equal("here", got.Name);
        Assert.Equal("open", got.Description);
        Ui.Call(label, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, label.Width - 4, 8, 0));
        Assert.Equal(Cursors.Default, label.Cursor);
    }

    [Fact]
    public void AutoSize2GrowsOtherwiseLinesWrap()
    {
        string text = "<click:go>one two three four five six seven eight</click>";
        // The label starts at width 120 and must grow past 300 while staying a single line, below
        // two font heights.
        SuperLabel grows = Host(new SuperLabel { Font = Big, Width = 120, Text = text });
        Paint(grows);
        Assert.True(grows.Width > 300);
        Assert.True(grows.Height < 2 * Big.Height);
        // A label first sized for "7" must widen again once longer text follows.
        SuperLabel shrinks = Host(new SuperLabel { Text = "<color:#f00>7</color>" });
        Paint(shrinks);
        shrinks.Text = "<color:#f00>7</color> new messages";
        Paint(shrinks);
        Assert.True(shrinks.Width > 50);

        SuperLabel wraps = Host(new SuperLabel { Font = Big, Size = new Size(120, 200), AutoSize2 = false, Text = text });
        Paint(wraps);
        Assert.Equal(new Size(120, 200), wraps.Size);
        bool clicked = false;
        wraps.OnClickLink += (s, e) => clicked = true;
        // With AutoSize2 off the text wraps, and a press one font height down still hits the link
        // on its second line.
        Press(wraps, 8, Big.Height + 8);
        Assert.True(clicked);
    }
}
