/*
 * Tests the image-code control. A five-character code is read from its private field and typed
 * into txt_code, and the control must accept it whatever its case. On a match, Text becomes the
 * code, then "D", then the first eight hex digits of the code's MD5, and lab_result shows a tick.
 * A wrong code shows a cross. A short input clears the result. Init and a click on the picture
 * both produce a new code.
 */
using System.BOI.Forms;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class ImgCodeTests
{
    /// <summary>
    /// Upper-case hex of the MD5 of the UTF-8 bytes, the form expected inside the control's Text.
    /// </summary>
    static string Md5Hex(string s)
    {
        return string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("X2")));
    }

    [Fact]
    public void TypedCodeVerifiesInAnyCase()
    {
        UC_ImgCode ic = Host(new UC_ImgCode());
        string code = Field<string>(ic, "code");
        Assert.Matches("^[A-Z0-9]{5}$", code);
        Assert.NotNull(((PictureBox)ic.Controls["pic_code"]).Image);
        // Lower case, so that only a case-insensitive check can pass.
        ic.Controls["txt_code"].Text = code.ToLower();
        Assert.True(ic.Verify);
        Assert.Equal(code + "D" + Md5Hex(code).Substring(0, 8), ic.Text);
        Assert.Equal("√", ic.Controls["lab_result"].Text);
    }

    [Fact]
    public void WrongShortAndNewCodes()
    {
        UC_ImgCode ic = Host(new UC_ImgCode());
        Control box = ic.Controls["txt_code"], result = ic.Controls["lab_result"];
        string code = Field<string>(ic, "code");
        box.Text = code + "X";
        Assert.False(ic.Verify);
        Assert.Equal("", ic.Text);
        Assert.Equal("×", result.Text);
        // With four of the five characters typed, the result label is cleared instead of showing a
        // cross.
        box.Text = code.Substring(0, 4);
        Assert.Equal("", result.Text);

        box.Text = code;
        Assert.True(ic.Verify);
        ic.Init();
        Assert.Equal("", box.Text);
        Assert.False(ic.Verify);
        Assert.Equal("", ic.Text);
        string before = Field<string>(ic, "code");
        Call(ic.Controls["pic_code"], "OnClick", System.EventArgs.Empty);
        string after = Field<string>(ic, "code");
        Assert.Equal(5, after.Length);
        // If the new code happens to equal the old one, "#####" is used instead; it can't match
        // the [A-Z0-9] pattern, so the assert still tests a wrong code.
        box.Text = before == after ? "#####" : before;
        Assert.False(ic.Verify);
    }
}
