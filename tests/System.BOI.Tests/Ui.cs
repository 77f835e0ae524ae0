/*
 * Adds a control to a shown form and drives it through reflection. Host places it on a given form
 * or on a new BOI form with a unique name, shows that form and runs queued messages. Call and
 * Field reach the protected handlers and private fields that tests need. Press, Click and Enter
 * are built on Call, and Paint renders a control into a bitmap for Has to scan.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

/// <summary>
/// Puts controls on a shown form and gives them the presses, keys and paints a user's session would.
/// </summary>
static class Ui
{
    /// <summary>
    /// Covers the protected On* handlers and private fields; static members are not found.
    /// </summary>
    const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    public static T Host<T>(T ctl, System.Windows.Forms.Form form = null) where T : Control
    {
        form = form ?? new System.BOI.Forms.Form { Name = "Host" + Guid.NewGuid().ToString("N") };
        form.Controls.Add(ctl);
        form.Show();
        Application.DoEvents();
        return ctl;
    }

    public static object Call(object target, string method, params object[] args)
    {
        try
        {
            // A lookup by name alone fails if the method is overloaded, and throws
            // NullReferenceException if no method has that name.
            return target.GetType().GetMethod(method, Flags).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the real exception with its stack trace, so asserts see its own type rather
            // than TargetInvocationException; the throw below only satisfies the compiler.
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Flags).GetValue(target);
    }

    public static void Press(Control c, int x, int y, MouseButtons button = MouseButtons.Left)
    {
        // Only the down event is raised, with a click count of 1; no mouse-up follows.
        Call(c, "OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
    }

    public static void Click(LinkLabel link)
    {
        // The point is 4 pixels in from the left, at half the link's height; down and up are both
        // sent.
        MouseEventArgs at = new MouseEventArgs(MouseButtons.Left, 1, 4, link.Height / 2, 0);
        Call(link, "OnMouseDown", at);
        Call(link, "OnMouseUp", at);
    }

    public static void Enter(Control box, string text)
    {
        box.Text = text;
        Call(box, "OnKeyDown", new KeyEventArgs(Keys.Return));
    }

    public static Bitmap Paint(Control c)
    {
        Bitmap bmp = new Bitmap(c.Width, c.Height);
        // DrawToBitmap renders the whole client size whether or not the control is on screen.
        c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
        return bmp;
    }

    public static bool Has(Bitmap bmp, Func<Color, bool> match)
    {
        // Scans row by row and stops at the first pixel that matches.
        for (int y = 0; y < bmp.Height; y++)
            for (int x = 0; x < bmp.Width; x++)
                if (match(bmp.GetPixel(x, y))) return true;
        return false;
    }
}
