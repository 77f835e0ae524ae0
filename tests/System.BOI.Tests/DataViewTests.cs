/*
 * Drives UC_DataView through SetSource with JSON text and a ColumnStyles list. The tests check
 * column typing, empty sources, local paging from the bottom panel's links and boxes, server
 * paging through PagingEvent, sorting by header click, the right-click menu and added bottom
 * buttons. The helpers find bottom-panel controls by name and read grid cells.
 */
using System;
using System.BOI.Common;
using System.BOI.Forms;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Ui;

public class DataViewTests
{
    static string Rows(int from, int count, int total)
    {
        // Each row has an int id and the name " n{100 − id} ", padded with spaces. For example, id
        // 2 gets " n98 ".
        string data = string.Join(",", Enumerable.Range(from, count).Select(i => "{\"id\":" + i + ",\"name\":\" n" + (100 - i) + " \"}"));
        return "{\"fields\":\"id,name\",\"total\":" + total + ",\"data\":[" + data + "]}";
    }

    /// <summary>
    /// The id column is typed int. The extra column is absent from the data, which checks that
    /// styled columns are still created.
    /// </summary>
    static readonly ColumnStyles[] IdIsInt = { new ColumnStyles { Name = "id", DataType = typeof(int) }, new ColumnStyles { Name = "extra" } };

    static UC_DataView Load(int rows)
    {
        UC_DataView uc = Host(new UC_DataView());
        uc.SetSource(new JSON(Rows(1, rows, rows)), IdIsInt);
        return uc;
    }

    static LinkLabel Link(UC_DataView uc, string name) => (LinkLabel)uc.panelbottom.Controls[name];
    static Control Box(UC_DataView uc, string name) => uc.panelbottom.Controls[name];
    static string Pages(UC_DataView uc) => uc.panelbottom.Controls["lab_db_pagemax"].Text;
    static object Cell(UC_DataView uc, int row, string col) => uc.dataGridView_DB.Rows[row].Cells[col].Value;

    [Fact]
    public void SetSourceFillsTypedGridAndRaisesStyleEvent()
    {
        UC_DataView uc = Host(new UC_DataView());
        bool styled = false;
        uc.SetStyleEvent += (s, e) => styled = true;
        // SetStyleEvent must fire during SetSource.
        uc.SetSource(new JSON(Rows(1, 3, 3)), IdIsInt);
        Assert.True(styled);
        // An empty LoadingStatus means the load found rows.
        Assert.Equal("", uc.LoadingStatus);
        Assert.Equal(typeof(int), uc.dtSource.Columns["id"].DataType);
        Assert.Equal(typeof(string), uc.dtSource.Columns["name"].DataType);
        Assert.True(uc.dtSource.Columns.Contains("extra"));
        Assert.Equal(3, uc.dataGridView_DB.Rows.Count);
        Assert.Equal(2, Cell(uc, 1, "id"));
        // Row 1 holds id 2, and its name " n98 " comes back trimmed.
        Assert.Equal("n98", Cell(uc, 1, "name"));
    }

    /// <summary>
    /// Covers JSON without fields, a zero total with empty data, and a null source.
    /// </summary>
    [Theory]
    [InlineData("{\"nodata\":1}")]
    [InlineData("{\"fields\":\"id,name\",\"total\":0,\"data\":[]}")]
    [InlineData(null)]
    public void NothingToLoadLeavesNoRowsAndSaysSo(string text)
    {
        // Loads 3 rows first, so the test also proves that old rows are cleared.
        UC_DataView uc = Load(3);
        uc.SetSource(text == null ? null : new JSON(text), IdIsInt);
        Assert.Equal(0, uc.dataGridView_DB.Rows.Count);
        Assert.Equal("没有数据", uc.LoadingStatus);
    }

    [Fact]
    public void LocalPagingButtonsAndBoxes()
    {
        UC_DataView uc = Load(45);
        // 45 rows at the default 20 per page make ceil(45 / 20) = 3 pages, and the first page
        // shows 20 rows.
        Assert.Equal("共3页 45条", Pages(uc));
        Assert.Equal(20, uc.dataGridView_DB.Rows.Count);
        // On the first page the start and previous links are disabled.
        Assert.False(Link(uc, "link_db_pagestart").Enabled);
        Assert.False(Link(uc, "link_db_pageprov").Enabled);
        Click(Link(uc, "link_db_pagenext"));
        // Page 2 starts at row 21.
        Assert.Equal(21, Cell(uc, 0, "id"));
        Click(Link(uc, "link_db_pageend"));
        // The last page holds 45 − 40 = 5 rows, and the next and end links are disabled.
        Assert.Equal(5, uc.dataGridView_DB.Rows.Count);
        Assert.Equal("3", Box(uc, "txt_db_pageno").Text);
        Assert.False(Link(uc, "link_db_pagenext").Enabled);
        Assert.False(Link(uc, "link_db_pageend").Enabled);
        Click(Link(uc, "link_db_pageprov"));
        Assert.Equal(21, Cell(uc, 0, "id"));
        Click(Link(uc, "link_db_pagestart"));
        Assert.Equal(1, Cell(uc, 0, "id"));

        // A page number past the end is clamped to the last page, 3, and the box shows the clamped
        // value.
        Enter(Box(uc, "txt_db_pageno"), "9");
        Assert.Equal(3, uc.DBPageno);
        Assert.Equal("3", Box(uc, "txt_db_pageno").Text);
        // Text that is not a number restores the current page size of 20.
        Enter(Box(uc, "txt_db_row"), "many");
        Assert.Equal("20", Box(uc, "txt_db_row").Text);
        Box(uc, "txt_db_row").Text = "50";
        // The new page size takes effect when the box loses focus. At 50 rows per page, all 45
        // rows fit on 1 page.
        Ui.Call(Box(uc, "txt_db_row"), "OnLeave", EventArgs.Empty);
        Assert.Equal("共1页 45条", Pages(uc));
        Assert.Equal(45, uc.dataGridView_DB.Rows.Count);
    }

    [Fact]
    public void ServerPagingRaisesPagingEventInstead()
    {
        UC_DataView uc = Host(new UC_DataView());
        PagingEventArgs asked = null;
        // The handler acts as the server. It stores the requested page and loads only that slice,
        // for example page 2 of 20 rows as ids 21..40, and page 3 as min(20, 45 − 40) = 5 rows
        // from id 41.
        uc.PagingEvent += (s, e) =>
        {
            asked = e;
            uc.DBPageno = e.Page;
            uc.SetSource(new JSON(Rows((e.Page - 1) * e.Rows + 1, Math.Min(e.Rows, 45 - (e.Page - 1) * e.Rows), 45)), IdIsInt);
        };
        uc.SetSource(new JSON(Rows(1, 20, 45)), IdIsInt);
        // The page count comes from total, not from the 20 rows delivered.
        Assert.Equal("共3页 45条", Pages(uc));
        Click(Link(uc, "link_db_pagenext"));
        Assert.Equal(2, asked.Page);
        Assert.Equal(20, asked.Rows);
        // With a PagingEvent handler attached, the next link asks the handler for page 2 instead
        // of paging locally.
        Assert.Equal(21, Cell(uc, 0, "id"));
        Assert.Equal("2", Box(uc, "txt_db_pageno").Text);
        Click(Link(uc, "link_db_pageend"));
        Assert.Equal(3, asked.Page);
        Assert.Equal(5, uc.dataGridView_DB.Rows.Count);
        Enter(Box(uc, "txt_db_row"), "10");
        // Changing the page size goes back to page 1 with 10 rows per page, so 45 rows make 5
        // pages.
        Assert.Equal(1, asked.Page);
        Assert.Equal(10, asked.Rows);
        Assert.Equal("共5页 45条", Pages(uc));
    }

    [Fact]
    public void HeaderClickSortsAndTogglesWithArrows()
    {
        UC_DataView uc = Load(12);
        DataGridView grid = uc.dataGridView_DB;
        // Simulates a left click on the header cell (row −1) of the given column.
        Action<int> header = col => Ui.Call(grid, "OnColumnHeaderMouseClick", new DataGridViewCellMouseEventArgs(col, -1, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)));
        header(0);
        // The first click sorts ascending and marks the header with ▲.
        Assert.Equal("id ▲", grid.Columns["id"].HeaderText);
        Assert.Equal(1, Cell(uc, 0, "id"));
        Assert.Equal(2, Cell(uc, 1, "id"));
        // Setting the same order in code keeps both the arrow and the row order.
        uc.SetSort("id ASC");
        Assert.Equal("id ▲", grid.Columns["id"].HeaderText);
        Assert.Equal(1, Cell(uc, 0, "id"));
        // A second click on the same column reverses the order to descending, with ▼.
        header(0);
        Assert.Equal("id ▼", grid.Columns["id"].HeaderText);
        Assert.Equal(12, Cell(uc, 0, "id"));
        // Sorting by another column removes the arrow from id. Names n88..n99 sorted as text put
        // n88 first.
        header(grid.Columns["name"].Index);
        Assert.Equal("id", grid.Columns["id"].HeaderText);
        Assert.Equal("name ▲", grid.Columns["name"].HeaderText);
        Assert.Equal("n88", Cell(uc, 0, "name"));
    }

    [Fact]
    public void RightClickMenuLinksAndBottomButtons()
    {
        UC_DataView uc = Load(5);
        uc.ItemContextMenu = new ContextMenuStrip();
        uc.ItemContextMenu.Items.Add("copy");
        // Clearing the selection first shows that the right click alone selects the row.
        uc.dataGridView_DB.ClearSelection();
        // A right mouse-down on row 3 selects just that row and opens ItemContextMenu.
        Ui.Call(uc.dataGridView_DB, "OnCellMouseDown", new DataGridViewCellMouseEventArgs(1, 3, 2, 2, new MouseEventArgs(MouseButtons.Right, 1, 2, 2, 0)));
        DataGridViewRow[] rows = uc.GetSelectRows();
        Assert.Single(rows);
        Assert.Equal(3, rows[0].Index);
        Assert.True(uc.ItemContextMenu.Visible);
        // The menu's Tag keeps the mouse event args of the click that opened it.
        Assert.IsType<DataGridViewCellMouseEventArgs>(uc.ItemContextMenu.Tag);
        uc.ItemContextMenu.Close();

        string clicked = "";
        // An added link goes into the bottom panel and runs its handler when clicked. The expected
        // string also checks that the export link fires before the refresh link.
        uc.LinkButtonAdd("导出", (s, e) => clicked += "export;");
        uc.RefreshClick += (s, e) => clicked += "refresh;";
        Click(uc.panelbottom.Controls.OfType<LinkLabel>().Single(l => l.Text == "导出"));
        Click(Link(uc, "link_db_refresh"));
        Assert.Equal("export;refresh;", clicked);

        // Turning BottomButtons off hides the whole bottom panel.
        UC_DataView hidden = new UC_DataView { BottomButtons = false };
        Host(hidden);
        Assert.False(hidden.panelbottom.Visible);
    }
}
