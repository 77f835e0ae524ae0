/*
 * Example: one window that starts the main controls of System.BOI.Forms together.
 */
using System.BOI.Common;
using System.BOI.Forms;
using System.Drawing;
using System.Windows.Forms;

namespace System.BOI.Example
{
    public class MainForm : System.BOI.Forms.Form
    {
        public MainForm()
        {
            this.Name = "MainForm";
            this.Text = "System.BOI.Forms";
            this.Size = new Size(760, 420);
            UC_DataView view = new UC_DataView { Location = new Point(10, 10), Size = new Size(520, 300) };
            // The text uses the label's inline tags for colour, bold and a clickable link.
            SuperLabel label = new SuperLabel { Location = new Point(10, 330), Text = "<color:#c00>红色文字</color> <b>粗体</b> <click:你点了链接>点这里</click>" };
            // Clicking the link shows that link's Description in a message box.
            label.OnClickLink += (s, e) => CommonForm.ShowMessage(e.Link.Description);
            PanelWindow panel = new PanelWindow { Location = new Point(550, 10), Size = new Size(190, 120), Title = "面板窗口" };
            // The code control makes its first code and image when its Load event fires, after the
            // form is shown.
            UC_ImgCode code = new UC_ImgCode { Location = new Point(550, 150), Size = new Size(190, 80) };
            this.Controls.AddRange(new Control[] { view, label, panel, code });

            string data = "";
            // Builds 30 comma-separated row objects. Even ids get one city and odd ids the other.
            for (int i = 1; i <= 30; i++)
            {
                data += (i > 1 ? "," : "") + "{\"id\":" + i + ",\"name\":\"用户" + i + "\",\"city\":\"" + (i % 2 == 0 ? "北京" : "上海") + "\"}";
            }
            // The fields list names the columns, and total gives the row count for paging. The
            // ColumnStyles entry types id as int, and the other columns keep the default type.
            view.SetSource(new JSON("{\"fields\":\"id,name,city\",\"total\":30,\"data\":[" + data + "]}"), new ColumnStyles[] { new ColumnStyles { Name = "id", DataType = typeof(int) } });
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
