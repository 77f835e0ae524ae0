/*
 * Produces random captcha codes and their bitmaps. CreateVerifyCode picks each character at random
 * from 36 upper-case letters and digits, and CreateImage draws that string over gray lines, then
 * sprinkles gray pixels on top. Both methods draw from one static Random.
 */
using System;
using System.Drawing;

namespace BOITools.Common
{
    /// <summary>
    /// Makes captcha codes of upper-case letters and digits and draws them, lightly disturbed.
    /// </summary>
    public class VryImgGen
    {
        const string Chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        /// <summary>
        /// Shared by every instance, so a caller that builds a new generator for each code keeps
        /// drawing from one ongoing sequence.
        /// </summary>
        static Random rand = new Random();

        public string CreateVerifyCode(int length)
        {
            char[] code = new char[length];
            for (int i = 0; i < length; i++) code[i] = Chars[rand.Next(Chars.Length)];
            return new string(code);
        }

        public Image CreateImage(string code)
        {
            // The width gives each character 18 pixels plus a 10-pixel margin. For example, a
            // 5-character code makes a 100×30 bitmap, and an empty code makes a 10×30 one.
            Bitmap bmp = new Bitmap(code.Length * 18 + 10, 30);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                g.Clear(Color.White);
                for (int i = 0; i < 6; i++)
                {
                    g.DrawLine(Pens.LightGray, rand.Next(bmp.Width), rand.Next(bmp.Height), rand.Next(bmp.Width), rand.Next(bmp.Height));
                }
                for (int i = 0; i < code.Length; i++)
                {
                    // The first character starts at x = 5, and each later one is 18 pixels further
                    // right. Each gets a random vertical offset of 0 to 3 pixels.
                    g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 5 + i * 18, rand.Next(4));
                }
                // The 60 gray pixels are set after the text is drawn, so they also land on the
                // characters.
                for (int i = 0; i < 60; i++)
                {
                    bmp.SetPixel(rand.Next(bmp.Width), rand.Next(bmp.Height), Color.Gray);
                }
            }
            // The caller owns the bitmap and must dispose of it.
            return bmp;
        }
    }
}
