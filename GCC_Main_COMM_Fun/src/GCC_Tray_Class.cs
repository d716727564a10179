using System;
using System.Drawing;
using System.Windows.Forms;

namespace GCC_Main_COMM_Fun
{
    /// <summary>
    /// The notification-area icon. Its menu item raises ButClick_Fun with 0 (close) and a
    /// double-click raises it with 1 (restore).
    /// </summary>
    public class GCC_Tray_Class
    {
        public delegate void TrayClick_delegate(object Sender, int But_Sel);
        public event TrayClick_delegate ButClick_Fun;

        private NotifyIcon Tray;

        public void Create_Tray(Icon Tray_Icon, string Tip_Text, string Close_Menu_Text)
        {
            Tray = new NotifyIcon();
            Tray.Icon = Tray_Icon;
            Tray.Text = Tip_Text;
            ContextMenuStrip Tray_Menu = new ContextMenuStrip();
            Tray_Menu.Items.Add(Close_Menu_Text, null, delegate (object sender, EventArgs e) { Raise_Click(0); });
            Tray.ContextMenuStrip = Tray_Menu;
            Tray.DoubleClick += delegate (object sender, EventArgs e) { Raise_Click(1); };
        }

        /// <summary>
        /// Shows or hides the icon; does nothing before Create_Tray.
        /// </summary>
        public void Show_Try(bool Show)
        {
            if (Tray != null)
            {
                Tray.Visible = Show;
            }
        }

        private void Raise_Click(int But_Sel)
        {
            ButClick_Fun?.Invoke(this, But_Sel);
        }
    }
}
