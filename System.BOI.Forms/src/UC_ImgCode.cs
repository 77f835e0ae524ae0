/*
 * Captcha entry control. A VryImgGen creates a code of Length characters and an image of it, and
 * every change to the text box is compared with that code, showing a green tick or a red cross.
 * Clicking the image, calling Init, or the Load event makes a new code and clears the input.
 */
using System;
using System.BOI.Forms;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.Security;
using System.Drawing.Imaging;

namespace System.BOI.Forms
{
    public class UC_ImgCode : UserControl
    {
        /// <summary>
        /// True only while the upper-cased input equals the current code.
        /// </summary>
        public bool Verify;
        private System.ComponentModel.IContainer components;
        private TextBox txt_code;
        private PictureBox pic_code;
        private Label lab_result;
        [Browsable(true), Description("验证码长度"), Category("BOI")]
        private int length = 5;
        public int Length
        {
            get { return length; }
            set { length = value; }
        }
        /// <summary>
        /// After a match this holds the code, then "D", then the first 8 characters of the
        /// upper-case MD5 hex of the code. Otherwise it is empty.
        /// </summary>
        public string Text = "";
        private string code = "";
        private Random rand = new Random();
        public UC_ImgCode()
        {
            InitializeComponent();
        }
        public void Init()
        {
            this.pic_code_Click(this.pic_code, null);
        }
        private void UC_ImgCode_Load(object sender, EventArgs e)
        {
            this.pic_code_Click(this.pic_code, null);
        }
        private void txt_code_TextChanged(object sender, EventArgs e)
        {
            // Input shorter than the code clears the result without marking it wrong. Input of
            // equal or greater length is compared, so longer input fails.
            if (txt_code.Text.Length < code.Length)
            {
                Verify = false;
                this.Text = "";
                lab_result.Text = "";
                return;
            }
            if (txt_code.Text.ToUpper() == code)
            {
                Verify = true;
                this.Text = code + "D" + FormsAuthentication.HashPasswordForStoringInConfigFile(code, "md5").ToUpper().Substring(0, 8);
                lab_result.Text = "√";
                lab_result.ForeColor = Color.Green;
            }
            else
            {
                Verify = false;
                this.Text = "";
                lab_result.Text = "×";
                lab_result.ForeColor = Color.Red;
            }
        }
        private void pic_code_Click(object sender, EventArgs e)
        {
            // Each call makes a new code and image. Clearing the box fires TextChanged, which
            // resets Verify and Text.
            BOITools.Common.VryImgGen g = new BOITools.Common.VryImgGen();
            code = g.CreateVerifyCode(length);
            if (pic_code.Image != null) pic_code.Image.Dispose();
            pic_code.Image = g.CreateImage(code);
            txt_code.Text = "";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.txt_code = new System.Windows.Forms.TextBox();
            this.pic_code = new System.Windows.Forms.PictureBox();
            this.lab_result = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_code)).BeginInit();
            this.SuspendLayout();
            // 
            // txt_code
            // 
            this.txt_code.Location = new System.Drawing.Point(0, 1);
            this.txt_code.Name = "txt_code";
            this.txt_code.Size = new System.Drawing.Size(75, 21);
            this.txt_code.TabIndex = 0;
            this.txt_code.TextChanged += new System.EventHandler(this.txt_code_TextChanged);
            // 
            // pic_code
            // 
            this.pic_code.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pic_code.Location = new System.Drawing.Point(2, 25);
            this.pic_code.Name = "pic_code";
            this.pic_code.Size = new System.Drawing.Size(159, 50);
            this.pic_code.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_code.TabIndex = 1;
            this.pic_code.TabStop = false;
            this.pic_code.Click += new System.EventHandler(this.pic_code_Click);
            // 
            // lab_result
            // 
            this.lab_result.AutoSize = true;
            this.lab_result.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_result.ForeColor = System.Drawing.Color.Red;
            this.lab_result.Location = new System.Drawing.Point(84, 0);
            this.lab_result.Name = "lab_result";
            this.lab_result.Size = new System.Drawing.Size(0, 27);
            this.lab_result.TabIndex = 2;
            // 
            // UC_ImgCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lab_result);
            this.Controls.Add(this.pic_code);
            this.Controls.Add(this.txt_code);
            this.Name = "UC_ImgCode";
            this.Size = new System.Drawing.Size(120, 61);
            this.Load += new System.EventHandler(this.UC_ImgCode_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_code)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
