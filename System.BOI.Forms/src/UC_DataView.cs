/*
 * Shows a DataTable in a read-only grid with paging, header-click sorting, a right-click menu and
 * a status message painted over the grid. SetSource builds a typed table from a JSON object's
 * "fields" and "data" entries and assigns it through DataSource, which binds the grid to an empty
 * clone, dtViewNow. DBDataView then fills dtViewNow with the rows to show. While PagingEvent has
 * no handler, paging is local: DBDataView slices dtSource by DBPageno and DataViewPageRows.
 * Otherwise the paging controls only raise PagingEvent with a page number and size, and DBDataView
 * copies all of dtSource and counts pages from DBTotal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.BOI.Common;
using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Forms
{
    public partial class UC_DataView : UserControl
    {
        /// <summary>
        /// Whether this has a handler picks the paging mode everywhere in the control: null means
        /// local paging over dtSource, non-null means each page change is only reported through
        /// this event.
        /// </summary>
        [Category("BOI")]
        [Description("翻页事件")]
        [Browsable(true)]
        public event PagingEventHandler PagingEvent = null;
        /// <summary>
        /// Raised by SetSource with null args once the new table is bound, so a handler can format
        /// the generated columns.
        /// </summary>
        [Category("BOI")]
        [Description("表头格式化事件")]
        [Browsable(true)]
        public event EventHandler SetStyleEvent = null;
        /// <summary>
        /// Forwarded from the refresh link with that link's sender and args.
        /// </summary>
        [Category("BOI")]
        [Description("刷新按钮单击事件")]
        [Browsable(true)]
        public event LinkLabelLinkClickedEventHandler RefreshClick = null;

        /// <summary>
        /// Shown at the mouse position on a right-click in the grid, with its Tag set to the
        /// DataGridViewCellMouseEventArgs of that click.
        /// </summary>
        [Category("BOI")]
        [Description("定义单元格右键菜单")]
        [Browsable(true)]
        ContextMenuStrip itemContextMenu;
        public ContextMenuStrip ItemContextMenu
        {
            get { return itemContextMenu; }
            set { itemContextMenu = value; }
        }

        [Category("BOI")]
        [Description("底部显示")]
        [Browsable(true)]
        private bool bottomButtons = true;
        /// <summary>
        /// Read only in the Load handler, so a value set after the control has loaded does not
        /// change the panel's visibility.
        /// </summary>
        public bool BottomButtons
        {
            get { return bottomButtons; }
            set { bottomButtons = value; }
        }

        /// <summary>
        /// Text painted over the grid while non-empty; the empty string hides it. SetSource also
        /// reads it back as its success flag.
        /// </summary>
        private string loadingStatus = "等待用户操作";
        public string LoadingStatus
        {
            get { return loadingStatus; }
            // Invalidate plus Refresh repaints at once, so the message shows even while the caller
            // keeps working on the UI thread.
            set
            {
                loadingStatus = value;
                this.dataGridView_DB.Invalidate();
                this.dataGridView_DB.Refresh();
            }
        }

        /// <summary>
        /// 当前记录数
        /// </summary>
        public int DBTotal = 0;
        /// <summary>
        /// 表格里的数据,不含翻页，但是可以排序
        /// </summary>
        public DataTable dtSource = null;
        /// <summary>
        /// Empty-schema clone of dtSource that the grid is bound to; DBDataView clears and refills
        /// it with the rows of the current page.
        /// </summary>
        private DataTable dtViewNow = null;
        /// <summary>
        /// Page number starting at 1; in local mode DBDataView clamps it to between 1 and the page
        /// count.
        /// </summary>
        public int DBPageno = 1;
        /// <summary>
        /// Rows per page; the page arithmetic in DBDataView divides by it, and the row box only
        /// accepts values above zero.
        /// </summary>
        public int DataViewPageRows = 20;

        /// <summary>
        /// X position for the next link added by LinkButtonAdd; it starts to the right of the
        /// refresh link and moves right after each addition.
        /// </summary>
        int Linkbtn_left = 41;

        /// <summary>
        /// Column name and "ASC"/"DESC" of the last sort applied by SetSort; empty strings mean no
        /// sort has been applied yet.
        /// </summary>
        public string[] LastSort = new string[2] { "", "" };

        public UC_DataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null value is ignored and the previous table stays. The grid is bound to an empty
        /// clone, so it shows no rows until DBDataView fills dtViewNow.
        /// </summary>
        public DataTable DataSource
        {
            get { return dtSource; }
            set
            {
                if (value == null)
                {
                    return;
                }
                dtSource = value;
                dtViewNow = dtSource.Clone();
                dataGridView_DB.DataSource = dtViewNow;

                // Built-in sorting is turned off so that header clicks go only through SetSort,
                // which sorts all of dtSource rather than just the rows on the current page.
                for (int i = 0; i < dataGridView_DB.Columns.Count; i++)
                {
                    dataGridView_DB.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }
        }


        /// <summary>
        /// In CellSelect mode whole rows are not selected, so a row counts when any of its cells is
        /// selected; the break adds each row at most once, in grid order.
        /// </summary>
        public DataGridViewRow[] GetSelectRows()
        { 
            List<DataGridViewRow> SelectRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dr in dataGridView_DB.Rows)
            {
                foreach (DataGridViewCell dc in dr.Cells)
                {
                    if (dc.Selected)
                    {
                        SelectRows.Add(dr);
                        break;
                    }
                }
            }
            return SelectRows.ToArray();
        }

        /// <summary>
        /// 给表格设定/填充数据源
        /// </summary>
        /// <param name="json"></param>
        public void SetSource(JSON json, ColumnStyles[] columnStyle)
        {
            try
            {
                LoadingStatus = "处理中...";

                // Old rows are cleared first, so every early return below ends with an empty
                // table, which the finally block then shows.
                if (dtSource != null)
                {
                    dtSource.Rows.Clear();
                }
                if (json == null)
                {
                    return;
                }
                // Each early return leaves the "processing" status in place, which the finally
                // block turns into the no-data message.
                if (json.c_hs["nodata"] != null)
                {
                    return;
                }
                // DBTotal changes only when "total" is present; otherwise it keeps its old value,
                // which server paging uses for the page count.
                if (json.c_hs["total"] != null)
                {
                    DBTotal = CommonFunction.tInt32(json.c_hs["total"]);
                    if (DBTotal == 0)
                    {
                        return;
                    }
                }
                if (json.c_hs["fields"] == null)
                {
                    return;
                }
                if (json.c_hs["data"] == null)
                {
                    return;
                }

                List<object> ds = (List<object>)json.c_hs["data"];
                DataTable dt = new DataTable();
                // fids keeps the full field list for filling rows; fieldsLeft is a copy whose
                // matched entries are blanked so that only fields without a style are added
                // afterwards.
                string[] fids = json.c_hs["fields"].ToString().Split(',');
                string[] fieldsLeft = json.c_hs["fields"].ToString().Split(',');
                // Column order is the styles first, in their order and with their DataType, then
                // the leftover fields as strings. Example: fields "a,b,c" with styles c:int and
                // x:DateTime give columns c, x, a, b; x has no field, so it stays empty in every
                // row.
                foreach (ColumnStyles cs in columnStyle)
                {
                    bool isexist = false;
                    for (int i = 0; i < fieldsLeft.Length; i++)
                    {
                        if (cs.Name == fieldsLeft[i])
                        {
                            dt.Columns.Add(fieldsLeft[i], cs.DataType);
                            fieldsLeft[i] = "";
                            isexist = true;
                            break;
                        }
                    }
                    if (!isexist)
                    {
                        dt.Columns.Add(cs.Name, cs.DataType);
                    }
                }
                foreach (string s in fieldsLeft)
                {
                    if (s != "")
                    {
                        dt.Columns.Add(s, typeof(string));
                    }
                }

                for (int i = 0; i < ds.Count; i++)// 第2层
                {
                    // Each data item is cast to a Hashtable keyed by field name; values are turned
                    // into trimmed strings, and the DataRow converts them to the column's type.
                    Hashtable dd = (Hashtable)ds[i];
                    DataRow dr = dt.NewRow();
                    foreach (string fid in fids)
                    {
                        // A missing key or a failed conversion skips only that cell, which stays
                        // DBNull, instead of dropping the row.
                        try
                        {
                            dr[fid] = dd[fid].ToString().Trim();
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                    dt.Rows.Add(dr);
                }
                // Assigning through the property rebinds the grid to a fresh clone with the new
                // columns.
                DataSource = dt;
                if (SetStyleEvent != null)
                {
                    SetStyleEvent(this, null);
                }

                // Clearing the status marks success for the check in the finally block.
                LoadingStatus = "";

            }
            catch
            {

            }
            finally
            {
                // Any path that did not reach the success line, including an exception swallowed
                // above, shows the no-data message; the view is redrawn in every case.
                if (loadingStatus != "")
                {
                    LoadingStatus = "没有数据";
                }
                DBDataView();
            }
        }



        /// <summary>
        /// 底部功能增加
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="Clicked"></param>
        public void LinkButtonAdd(string Text, LinkLabelLinkClickedEventHandler Clicked)
        {
            //底部按钮
            LinkLabel cbt = new LinkLabel();
            cbt.Anchor = AnchorStyles.Left;
            cbt.AutoSize = true;
            // Placed at the current offset with the same vertical position as the refresh link.
            cbt.Location = new System.Drawing.Point(Linkbtn_left, 12);
            cbt.Text = Text;
            cbt.LinkClicked += Clicked;
            panelbottom.Controls.Add(cbt);
            Linkbtn_left += cbt.Size.Width + 6;
        }

        /// <summary>
        /// 数据库分页显示
        /// </summary>
        public void DBDataView()
        {
            // Errors, such as dtSource still being null before any data is set, are swallowed and
            // the grid keeps its old rows.
            try
            {
                int pagemaxno;
                if (PagingEvent == null)//本地翻页
                {
                    if (DBPageno < 1)
                    {
                        DBPageno = 1;
                    }
                    // All four links are disabled first and then re-enabled only where a target
                    // page exists.
                    link_db_pagestart.Enabled = false;
                    link_db_pageprov.Enabled = false;
                    link_db_pagenext.Enabled = false;
                    link_db_pageend.Enabled = false;
                    // Ceiling division: 45 rows at 20 per page gives 45/20 = 2, and 2*20 ≠ 45
                    // raises it to 3. An empty table gives 0, raised to 1 so a single empty page
                    // shows.
                    pagemaxno = dtSource.Rows.Count / DataViewPageRows;
                    if (DataViewPageRows * pagemaxno != dtSource.Rows.Count)
                    {
                        pagemaxno++;
                    }
                    if (pagemaxno < 1)
                    {
                        pagemaxno = 1;
                    }
                    lab_db_pagemax.Text = "共" + pagemaxno + "页 " + dtSource.Rows.Count + "条";

                    // The "last page" link sets DBPageno to int.MaxValue, which this clamp turns
                    // into the last page.
                    if (DBPageno > pagemaxno)
                    {
                        DBPageno = pagemaxno;
                    }
                    if (DBPageno < 1)
                    {
                        DBPageno = 1;
                    }
                    if (DBPageno < pagemaxno)
                    {
                        link_db_pagenext.Enabled = true;
                        link_db_pageend.Enabled = true;
                    }
                    if (DBPageno > 1)
                    {
                        link_db_pagestart.Enabled = true;
                        link_db_pageprov.Enabled = true;
                    }
                    int border = 0;// (此页第一条记录)
                    int endvalue = 0;//(此页最后一条记录之后)
                    if (DBPageno == pagemaxno)//最后一页
                    {
                        endvalue = dtSource.Rows.Count;
                    }
                    else//不是最后一页
                    {
                        endvalue = DataViewPageRows * DBPageno;
                    }
                    // Row range of the page: page 3 of 45 rows at 20 per page gives 40 to 45, page
                    // 2 gives 20 to 40.
                    border = DataViewPageRows * (DBPageno - 1);
                    // ImportRow copies each row into dtViewNow, so rows are copied from dtSource,
                    // not moved out of it.
                    dtViewNow.Rows.Clear();
                    for (int i = border; i < endvalue; i++)
                    {
                        dtViewNow.ImportRow(dtSource.Rows[i]);
                    }
                    txt_db_pageno.Text = DBPageno.ToString();
                    txt_db_row.Text = DataViewPageRows.ToString();

                    dataGridView_DB.Refresh();
                }
                else//服务器翻页
                {
                    if (DBPageno < 1)
                    {
                        DBPageno = 1;
                    }

                    link_db_pagestart.Enabled = false;
                    link_db_pageprov.Enabled = false;
                    link_db_pagenext.Enabled = false;
                    link_db_pageend.Enabled = false;

                    // The page count comes from DBTotal, not from the rows held. With DBTotal 0 it
                    // stays 0 and the clamp below sets DBPageno to 0, unlike local mode, which
                    // never goes below 1.
                    pagemaxno = DBTotal / DataViewPageRows;
                    if (DataViewPageRows * pagemaxno != DBTotal)
                    {
                        pagemaxno++;
                    }
                    lab_db_pagemax.Text = "共" + pagemaxno + "页 " + DBTotal + "条";

                    if (DBPageno > pagemaxno)
                    {
                        DBPageno = pagemaxno;
                    }
                    if (DBPageno < pagemaxno)
                    {
                        link_db_pagenext.Enabled = true;
                        link_db_pageend.Enabled = true;
                    }
                    if (DBPageno > 1)
                    {
                        link_db_pagestart.Enabled = true;
                        link_db_pageprov.Enabled = true;
                    }
                    // In server mode dtSource is shown whole as the current page.
                    dtViewNow.Rows.Clear();
                    foreach (DataRow dr in dtSource.Rows)
                    {
                        dtViewNow.ImportRow(dr);
                    }
                    txt_db_pageno.Text = DBPageno.ToString();
                    txt_db_row.Text = DataViewPageRows.ToString();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 事件
        /// </summary>
        private void link_db_refresh_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (RefreshClick != null)
            {
                RefreshClick(sender, e);
            }
        }
        /// <summary>
        /// 分页按钮单击事件
        /// </summary>
        private void link_db_pagestart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PagingEvent == null)
            {//本地翻页
                // Local mode redraws directly; in server mode DBPageno is not changed here, only
                // the requested page is reported.
                DBPageno = 1;
                DBDataView();
            }
            else
            {//服务器翻页
                PagingEvent(this, new PagingEventArgs(1, DataViewPageRows));
            }
        }
        private void link_db_pageprov_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PagingEvent == null)
            {//本地翻页
                // Going below 1 is caught by the clamp in DBDataView.
                DBPageno--;
                DBDataView();
            }
            else
            {//服务器翻页
                PagingEvent(this, new PagingEventArgs(DBPageno - 1, DataViewPageRows));
            }
        }
        private void link_db_pagenext_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PagingEvent == null)
            {//本地翻页
                DBPageno++;
                DBDataView();
            }
            else
            {//服务器翻页
                PagingEvent(this, new PagingEventArgs(DBPageno + 1, DataViewPageRows));
            }
        }
        private void link_db_pageend_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (PagingEvent == null)
            {//本地翻页
                // int.MaxValue is clamped to the last page by DBDataView; server mode computes the
                // same ceiling page count that DBDataView uses.
                DBPageno = int.MaxValue;
                DBDataView();
            }
            else
            {//服务器翻页
                int pagemaxno = DBTotal / DataViewPageRows;
                if (pagemaxno * DataViewPageRows != DBTotal)
                {
                    pagemaxno++;
                }
                PagingEvent(this, new PagingEventArgs(pagemaxno, DataViewPageRows));
            }
        }

        private void txt_db_pageno_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter runs the same logic as leaving the box; the null args are not read.
                txt_db_pageno_Leave(sender, null);
            }
        }
        private void txt_db_pageno_Leave(object sender, EventArgs e)
        {
            int newgoto;
            // Text that does not parse is replaced with the current page. The same page is a
            // no-op. An out-of-range page is clamped by DBDataView in local mode but passed
            // unchanged to PagingEvent.
            if (int.TryParse(txt_db_pageno.Text, out newgoto))
            {
                if (DBPageno != newgoto)
                {
                    if (PagingEvent == null)
                    {//本地翻页
                        DBPageno = newgoto;
                        DBDataView();
                    }
                    else
                    {//服务器翻页
                        PagingEvent(this, new PagingEventArgs(newgoto, DataViewPageRows));
                    }
                }
            }
            else
            {
                txt_db_pageno.Text = DBPageno.ToString();
            }

        }

        private void txt_db_row_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.Return)
            {
                txt_db_row_Leave(sender, null);
            }
        }

        private void txt_db_row_Leave(object sender, EventArgs e)
        {
            int newglines;
            // Only positive numbers are accepted. In local mode DBPageno is kept and then clamped
            // by DBDataView; in server mode page 1 is requested at the new size.
            if (int.TryParse(txt_db_row.Text, out newglines) && newglines > 0)
            {
                if (DataViewPageRows != newglines)
                {
                    DataViewPageRows = newglines;
                    if (PagingEvent == null)
                    {//本地翻页
                        DBDataView();
                    }
                    else
                    {
                        PagingEvent(this, new PagingEventArgs(1, DataViewPageRows));
                    }
                }
            }
            else
            {
                txt_db_row.Text = DataViewPageRows.ToString();
            }
        }

        /// <summary>
        /// Takes a column name, optionally followed by " ASC" or " DESC"; an empty string redraws
        /// the current page without sorting.
        /// </summary>
        public void SetSort(string sort)
        {
            if (sort == "")
            {
                DBDataView();
                return;
            }
            string[] ss = sort.Split(' ');
            bool isAsc = true;
            // On the same column with no direction given, the order toggles. Clicking header a
            // gives ASC ▲, again gives DESC ▼, and again gives ASC, because LastSort[1] is then
            // "DESC".
            if (ss[0] == LastSort[0])//同上次一列
            {
                if (ss.Length > 1 && ss[1] == "DESC")
                {
                    isAsc = false;
                }
                else if (ss.Length == 1 && LastSort[1] == "ASC")
                {
                    isAsc = false;
                }
            }
            else
            {
                if (ss.Length > 1 && ss[1] == "DESC")
                {
                    isAsc = false;
                }
                // The previous column's arrow is removed by keeping its header text up to the
                // first space.
                if (LastSort[0] != "")
                {
                    DataGridViewColumn dc = dataGridView_DB.Columns[LastSort[0]];
                    if (dc != null)
                    {
                        dc.HeaderText = dc.HeaderText.Split(' ')[0];
                    }
                }
            }

            // A name with no matching grid column leaves the sort and LastSort unchanged.
            DataGridViewColumn nexdgc = dataGridView_DB.Columns[ss[0]];
            if (nexdgc != null)
            {
                if (isAsc)
                {
                    dtSource.DefaultView.Sort = dtSource.Columns[ss[0]].ColumnName + " ASC";
                    nexdgc.HeaderText = nexdgc.HeaderText.Split(' ')[0] + " ▲";
                }
                else
                {
                    dtSource.DefaultView.Sort = dtSource.Columns[ss[0]].ColumnName + " DESC";
                    nexdgc.HeaderText = nexdgc.HeaderText.Split(' ')[0] + " ▼";
                }
                // ToTable replaces dtSource with a sorted copy, so the new row order holds when
                // pages are sliced.
                dtSource = dtSource.DefaultView.ToTable();
                DBDataView();
                LastSort[0] = ss[0];
                if (ss.Length > 1)
                {
                    LastSort[1] = ss[1];
                }
                else
                {
                    LastSort[1] = isAsc ? "ASC" : "DESC";
                }
            }
        }

        private void dataGridView_DB_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Only the name is passed so that SetSort toggles direction; the grid column index is
            // used directly as an index into dtSource's columns.
            SetSort(dtSource.Columns[e.ColumnIndex].ColumnName);
        }
        /// <summary>
        /// 右键菜单事件
        /// </summary>
        private void dataGridView_DB_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // In CellSelect mode with nothing selected, only the clicked cell gets selected and an
            // existing selection is kept; in other modes only the clicked row is selected.
            if (e.Button == MouseButtons.Right)
            {
                foreach (DataGridViewRow dgvr in dataGridView_DB.Rows)
                {
                    if (dataGridView_DB.SelectionMode == DataGridViewSelectionMode.CellSelect)
                    {
                        if (dataGridView_DB.SelectedCells.Count == 0)
                        {
                            for (int i = 0; i < dataGridView_DB.Columns.Count; i++)
                            {
                                dgvr.Cells[i].Selected = (dgvr.Index == e.RowIndex && i == e.ColumnIndex);
                            }
                        }
                    }
                    else
                    {
                        dgvr.Selected = (dgvr.Index == e.RowIndex);
                    }
                }
                if (itemContextMenu != null)
                {
                    // The Tag lets menu item handlers read the clicked row and column indexes.
                    itemContextMenu.Tag = e;
                    itemContextMenu.Show(MousePosition);
                }
            }
        }

        private void dataGridView_DB_Paint(object sender, PaintEventArgs e)
        {
            // The status is centred on the control's width at y = 40 and drawn twice, dark gray
            // and then royal blue one pixel up and left, which gives a shadow.
            if (loadingStatus != "")
            {
                Font font = new Font("微软雅黑", 18, FontStyle.Bold);
                Size strsize = e.Graphics.MeasureString(loadingStatus, font).ToSize();
                PointF pos = new PointF((this.Width - strsize.Width) >> 1, 40);
                e.Graphics.DrawString(loadingStatus, font, Brushes.DarkGray, pos);
                pos.X -= 1;
                pos.Y -= 1;
                e.Graphics.DrawString(loadingStatus, font, Brushes.RoyalBlue, pos);
                font.Dispose();
            }
        }

        private void UC_DataView_Load(object sender, EventArgs e)
        {
            // Hides the bottom panel when BottomButtons is false at load time.
            this.panelbottom.Visible = bottomButtons;
        }




    }
}
