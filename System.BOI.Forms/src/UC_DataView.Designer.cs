using System.Windows.Forms;
namespace System.BOI.Forms
{
    partial class UC_DataView
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private LinkLabel link_db_refresh;
        private LinkLabel link_db_pageprov;
        private LinkLabel link_db_pagestart;
        private LinkLabel link_db_pageend;
        private LinkLabel link_db_pagenext;
        private TextBox txt_db_row;
        private Label label14;
        private Label lab_db_pagemax;
        private TextBox txt_db_pageno;
        private Label label12;
        public DataGridView dataGridView_DB;
        public Panel panelbottom;
        private ToolTip toolTip1;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView_DB = new DataGridView();
            this.panelbottom = new Panel();
            this.link_db_refresh = new LinkLabel();
            this.link_db_pageprov = new LinkLabel();
            this.link_db_pagestart = new LinkLabel();
            this.link_db_pageend = new LinkLabel();
            this.link_db_pagenext = new LinkLabel();
            this.txt_db_row = new TextBox();
            this.label14 = new Label();
            this.lab_db_pagemax = new Label();
            this.txt_db_pageno = new TextBox();
            this.label12 = new Label();
            this.toolTip1 = new ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DB)).BeginInit();
            this.panelbottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView_DB
            // 
            this.dataGridView_DB.AllowUserToAddRows = false;
            this.dataGridView_DB.AllowUserToDeleteRows = false;
            this.dataGridView_DB.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView_DB.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_DB.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView_DB.BackgroundColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(233)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_DB.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView_DB.ColumnHeadersHeight = 28;
            this.dataGridView_DB.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_DB.DefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_DB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_DB.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_DB.GridColor = System.Drawing.Color.LightGray;
            this.dataGridView_DB.Location = new System.Drawing.Point(2, 2);
            this.dataGridView_DB.Name = "dataGridView_DB";
            this.dataGridView_DB.ReadOnly = true;
            this.dataGridView_DB.RowHeadersVisible = false;
            this.dataGridView_DB.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Gainsboro;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridView_DB.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView_DB.RowTemplate.Height = 23;
            this.dataGridView_DB.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_DB.Size = new System.Drawing.Size(508, 170);
            this.dataGridView_DB.TabIndex = 3;
            this.dataGridView_DB.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_DB_ColumnHeaderMouseClick);
            this.dataGridView_DB.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView_DB_CellMouseDown);
            this.dataGridView_DB.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView_DB_Paint);
            // 
            // panelbottom
            // 
            this.panelbottom.Controls.Add(this.link_db_refresh);
            this.panelbottom.Controls.Add(this.link_db_pageprov);
            this.panelbottom.Controls.Add(this.link_db_pagestart);
            this.panelbottom.Controls.Add(this.link_db_pageend);
            this.panelbottom.Controls.Add(this.link_db_pagenext);
            this.panelbottom.Controls.Add(this.txt_db_row);
            this.panelbottom.Controls.Add(this.label14);
            this.panelbottom.Controls.Add(this.lab_db_pagemax);
            this.panelbottom.Controls.Add(this.txt_db_pageno);
            this.panelbottom.Controls.Add(this.label12);
            this.panelbottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelbottom.Location = new System.Drawing.Point(2, 172);
            this.panelbottom.Name = "panelbottom";
            this.panelbottom.Size = new System.Drawing.Size(508, 33);
            this.panelbottom.TabIndex = 4;
            // 
            // link_db_refresh
            // 
            this.link_db_refresh.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.link_db_refresh.AutoSize = true;
            this.link_db_refresh.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_db_refresh.Location = new System.Drawing.Point(6, 12);
            this.link_db_refresh.Name = "link_db_refresh";
            this.link_db_refresh.Size = new System.Drawing.Size(29, 12);
            this.link_db_refresh.TabIndex = 17;
            this.link_db_refresh.TabStop = true;
            this.link_db_refresh.Text = "刷新";
            this.link_db_refresh.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_db_refresh_LinkClicked);
            // 
            // link_db_pageprov
            // 
            this.link_db_pageprov.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.link_db_pageprov.AutoSize = true;
            this.link_db_pageprov.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_db_pageprov.Location = new System.Drawing.Point(147, 12);
            this.link_db_pageprov.Name = "link_db_pageprov";
            this.link_db_pageprov.Size = new System.Drawing.Size(29, 12);
            this.link_db_pageprov.TabIndex = 10;
            this.link_db_pageprov.TabStop = true;
            this.link_db_pageprov.Text = "上页";
            this.toolTip1.SetToolTip(this.link_db_pageprov, "点此显示 上一页");
            this.link_db_pageprov.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_db_pageprov_LinkClicked);
            // 
            // link_db_pagestart
            // 
            this.link_db_pagestart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.link_db_pagestart.AutoSize = true;
            this.link_db_pagestart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_db_pagestart.Location = new System.Drawing.Point(121, 12);
            this.link_db_pagestart.Name = "link_db_pagestart";
            this.link_db_pagestart.Size = new System.Drawing.Size(23, 12);
            this.link_db_pagestart.TabIndex = 9;
            this.link_db_pagestart.TabStop = true;
            this.link_db_pagestart.Text = "<<<";
            this.toolTip1.SetToolTip(this.link_db_pagestart, "点此显示 第一页");
            this.link_db_pagestart.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_db_pagestart_LinkClicked);
            // 
            // link_db_pageend
            // 
            this.link_db_pageend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.link_db_pageend.AutoSize = true;
            this.link_db_pageend.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_db_pageend.Location = new System.Drawing.Point(211, 12);
            this.link_db_pageend.Name = "link_db_pageend";
            this.link_db_pageend.Size = new System.Drawing.Size(23, 12);
            this.link_db_pageend.TabIndex = 8;
            this.link_db_pageend.TabStop = true;
            this.link_db_pageend.Text = ">>>";
            this.toolTip1.SetToolTip(this.link_db_pageend, "点此显示 最后一页");
            this.link_db_pageend.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_db_pageend_LinkClicked);
            // 
            // link_db_pagenext
            // 
            this.link_db_pagenext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.link_db_pagenext.AutoSize = true;
            this.link_db_pagenext.Cursor = System.Windows.Forms.Cursors.Hand;
            this.link_db_pagenext.Location = new System.Drawing.Point(180, 12);
            this.link_db_pagenext.Name = "link_db_pagenext";
            this.link_db_pagenext.Size = new System.Drawing.Size(29, 12);
            this.link_db_pagenext.TabIndex = 7;
            this.link_db_pagenext.TabStop = true;
            this.link_db_pagenext.Text = "下页";
            this.toolTip1.SetToolTip(this.link_db_pagenext, "点此显示 下一页");
            this.link_db_pagenext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.link_db_pagenext_LinkClicked);
            // 
            // txt_db_row
            // 
            this.txt_db_row.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_db_row.Location = new System.Drawing.Point(455, 7);
            this.txt_db_row.Name = "txt_db_row";
            this.txt_db_row.Size = new System.Drawing.Size(25, 21);
            this.txt_db_row.TabIndex = 5;
            this.txt_db_row.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txt_db_row, "请输入条数后，直接按回车");
            this.txt_db_row.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_db_row_KeyDown);
            this.txt_db_row.Leave += new System.EventHandler(this.txt_db_row_Leave);
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.isLineDistance = true;
            this.label14.LineDistance = -2;
            this.label14.Location = new System.Drawing.Point(403, 12);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(95, 12);
            this.label14.TabIndex = 6;
            this.label14.Text = "每页显示     条";
            // 
            // lab_db_pagemax
            // 
            this.lab_db_pagemax.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lab_db_pagemax.AutoSize = true;
            this.lab_db_pagemax.isLineDistance = true;
            this.lab_db_pagemax.LineDistance = -2;
            this.lab_db_pagemax.Location = new System.Drawing.Point(304, 12);
            this.lab_db_pagemax.Name = "lab_db_pagemax";
            this.lab_db_pagemax.Size = new System.Drawing.Size(47, 12);
            this.lab_db_pagemax.TabIndex = 4;
            this.lab_db_pagemax.Text = "共 0 条";
            // 
            // txt_db_pageno
            // 
            this.txt_db_pageno.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_db_pageno.Location = new System.Drawing.Point(254, 7);
            this.txt_db_pageno.Name = "txt_db_pageno";
            this.txt_db_pageno.Size = new System.Drawing.Size(25, 21);
            this.txt_db_pageno.TabIndex = 0;
            this.txt_db_pageno.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txt_db_pageno, "请输入跳转的页数后，直接按回车");
            this.txt_db_pageno.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_db_pageno_KeyDown);
            this.txt_db_pageno.Leave += new System.EventHandler(this.txt_db_pageno_Leave);
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.isLineDistance = true;
            this.label12.LineDistance = -2;
            this.label12.Location = new System.Drawing.Point(239, 12);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(59, 12);
            this.label12.TabIndex = 1;
            this.label12.Text = "第     页";
            // 
            // UC_DataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.dataGridView_DB);
            this.Controls.Add(this.panelbottom);
            this.Name = "UC_DataView";
            this.Padding = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(512, 207);
            this.Load += new System.EventHandler(this.UC_DataView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_DB)).EndInit();
            this.panelbottom.ResumeLayout(false);
            this.panelbottom.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
