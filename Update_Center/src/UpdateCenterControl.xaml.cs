using LorroRen;
using GCC_Main_COMM_Fun;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Update_Center
{
    /// <summary>
    /// The update center that GCC loads by class name. Page 1 lists every known item with its
    /// version, page 2 the updates to install. Reports go to GCC through UI_Event as one entry of
    /// category GCC whose Ext_Desp key says what happened: PAGE_NAV (page 2 shown), MSG_SHOW and
    /// MSG_OFF (GCC's wait view on and off while setups run) and LIBUPDATE (the update ended).
    /// </summary>
    public partial class UpdateCenterControl : UserControl, IGBT_Usercontrol_Interface
    {
        public event IXTELIO_Capability_Event_delegate device_Plug_Event;
        public event IXTELIO_Capability_Event_delegate UI_Event;
        public List<Device_Capability_Desp> lstEventArgs { get; set; } = new List<Device_Capability_Desp>();

        string UI_Culture = "en-US";
        Installed_Page Setting_Page = null;
        List<UpdateItemInfo> Update_List = new List<UpdateItemInfo>();
        List<UpdateItemInfo> Version_List = new List<UpdateItemInfo>();
        List<Row_List_UI> Row_List = new List<Row_List_UI>();
        Dictionary<string, Style> Style_dictionary = new Dictionary<string, Style>();
        bool Update_Running = false;

        public UpdateCenterControl()
        {
            InitializeComponent();
            foreach (string Key in new string[] { "GbtSquareCheckBoxStyle", "UI_Text_Style", "GbtProgressBarStyle" })
            {
                Style_dictionary.Add(Key, (Style)Resources[Key]);
            }
        }

        /// <summary>
        /// Ext_Desp holds "Update_List" (the updates to offer) and "Update_List_Gen2" (every known
        /// item). Device_ID 0 means GCC was started for an update and shows no other menu: the
        /// update list comes at once. While an update runs, the rows
        /// it works on are kept.
        /// </summary>
        public void SyncUI(UI_Ini_Device_Args_Class DevInfo)
        {
            if (Update_Running)
            {
                return;
            }
            Update_List = Update_Run_Class.Get_Update_List(DevInfo.Ext_Desp, "Update_List");
            Version_List = Update_Run_Class.Get_Update_List(DevInfo.Ext_Desp, "Update_List_Gen2");
            Show_Page((DevInfo.Device_ID == 0) ? 2 : 1);
        }

        // The update center has no device of its own: nothing to sync, own or handle.
        public void SyncDevice(List<Device_Sync_Info> lsDevInfo)
        {
        }

        public void SyncRGB(uint uiColor)
        {
        }

        public bool CheckUSBDeviceOwner(out Device_Capability_Desp devInfo, string devpath)
        {
            devInfo = null;
            return false;
        }

        public void UICulture(String CurrentUICulture)
        {
            UI_Culture = CurrentUICulture;
        }

        public void Message_handler(int message, IntPtr wParam, IntPtr lParam)
        {
        }

        public Page Get_Setting_Page()
        {
            if (Setting_Page == null)
            {
                Setting_Page = new Installed_Page();
            }
            return Setting_Page;
        }

        /// <summary>
        /// Page 1 shows Version_List as rows without check boxes, page 2 Update_List as full rows.
        /// </summary>
        void Show_Page(int Page_Num)
        {
            foreach (Row_List_UI Row in Row_List)
            {
                Row.Clear_All();
            }
            Row_List.Clear();
            List_Grid.Children.Clear();
            List_Grid.RowDefinitions.Clear();
            List<UpdateItemInfo> Show_List = (Page_Num == 1) ? Version_List : Update_List;
            for (int Index = 0; Index < Show_List.Count; Index++)
            {
                Row_List_UI Row = new Row_List_UI(Show_List[Index], Index, Row_Check_Click, Style_dictionary, (Page_Num == 1) ? 1 : 0);
                List_Grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                List_Grid.Children.Add(Row.UI_Grid);
                Row_List.Add(Row);
            }
            // The version page has only the first four columns.
            foreach (UIElement Head in Head_Grid.Children)
            {
                Head.Visibility = (Page_Num == 2 || Grid.GetColumn(Head) < 4) ? Visibility.Visible : Visibility.Hidden;
            }
            Title_Text.Text = (Page_Num == 1) ? "Version Information" : "Updating List";
            Check_But.Visibility = (Page_Num == 1) ? Visibility.Visible : Visibility.Collapsed;
            Install_But.Visibility = (Page_Num == 2) ? Visibility.Visible : Visibility.Collapsed;
            Install_But.IsEnabled = Update_List.Exists(X => X.isSelected);
        }

        private void Row_Check_Click(object sender, RoutedEventArgs e)
        {
            CheckBox Sel_Box = (CheckBox)sender;
            UpdateItemInfo Item = (UpdateItemInfo)Sel_Box.Tag;
            Item.isSelected = (Sel_Box.IsChecked == true);
            Install_But.IsEnabled = Update_List.Exists(X => X.isSelected);
        }

        private void Check_But_Click(object sender, RoutedEventArgs e)
        {
            Show_Page(2);
            Send_Event("PAGE_NAV");
        }

        private void Install_But_Click(object sender, RoutedEventArgs e)
        {
            List<Row_List_UI> Sel_Rows = Row_List.FindAll(X => X.mUpdtae_info.isSelected);
            Desp_msg Ask_window = new Desp_msg();
            Ask_window.Owner = Window.GetWindow(this);
            Ask_window.Set_Msg("Install the " + Sel_Rows.Count.ToString() + " selected update(s)? Some updates need a restart: save your files first.", (int)MSG_TYPE.YES_NO);
            if (Ask_window.ShowDialog() != true)
            {
                return;
            }
            Update_Running = true;
            Install_But.IsEnabled = false;
            Wait_Spinner.Visibility = Visibility.Visible;
            foreach (Row_List_UI Row in Row_List)
            {
                Row.Set_Check_Box_Enabled(false);
            }
            Thread Update_Thread = new Thread(new ParameterizedThreadStart(Run_Update));
            Update_Thread.IsBackground = true;
            Update_Thread.Start(Sel_Rows);
        }

        /// <summary>
        /// Worker thread: downloads every selected item first, then runs what was downloaded while
        /// GCC shows its wait view. GCC's own setup replaces the running program, so it runs last.
        /// </summary>
        void Run_Update(object Args)
        {
            List<Row_List_UI> Sel_Rows = (List<Row_List_UI>)Args;
            Dictionary<Row_List_UI, string> Files = new Dictionary<Row_List_UI, string>();
            int Done_Count = 0;
            try
            {
                foreach (Row_List_UI Row in Sel_Rows)
                {
                    Set_Row_Status(Row, 0, "Downloading");
                    string File_Path = Update_Run_Class.Download_Item(Row.mUpdtae_info);
                    if (File_Path.Length != 0)
                    {
                        Files.Add(Row, File_Path);
                        Set_Row_Status(Row, 50, "Downloaded");
                    }
                    else
                    {
                        Set_Row_Status(Row, 0, "Download failed");
                    }
                }
                Send_Event("MSG_SHOW");
                foreach (Row_List_UI Row in Sel_Rows.Where(X => Files.ContainsKey(X)).OrderBy(X => X.Get_Run_Flag() == 1))
                {
                    int Run_Flag = Row.Get_Run_Flag();
                    Set_Row_Status(Row, 50, "Installing");
                    if (Update_Run_Class.Run_Item(Files[Row], Run_Flag))
                    {
                        Done_Count++;
                        Set_Row_Status(Row, 100, (Run_Flag == 1) ? "Started" : "Completed");
                    }
                    else
                    {
                        Set_Row_Status(Row, 50, "Install failed");
                    }
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Run_Update", ex.Message);
            }
            Send_Event("MSG_OFF");
            Dispatcher.Invoke(new Action(() => Update_Done(Done_Count, Sel_Rows.Count)));
        }

        void Set_Row_Status(Row_List_UI Row, int Status_value, string Status_Text)
        {
            Dispatcher.Invoke(new Action(() => Row.Set_Status(Status_value, Status_Text)));
        }

        void Update_Done(int Done_Count, int Sel_Count)
        {
            Wait_Spinner.Visibility = Visibility.Collapsed;
            Desp_msg Msg_window = new Desp_msg();
            Msg_window.Owner = Window.GetWindow(this);
            Msg_window.Set_Msg("Updates installed: " + Done_Count.ToString() + " of " + Sel_Count.ToString() + ".", (int)MSG_TYPE.EXIT);
            Msg_window.ShowDialog();
            Update_Running = false;
            Send_Event("LIBUPDATE");
        }

        /// <summary>
        /// Raised on the calling thread: GCC's handler moves the work to its UI thread itself.
        /// </summary>
        void Send_Event(string Key)
        {
            try
            {
                Device_Capability_Desp Desp = new Device_Capability_Desp();
                Desp.Support_Flag = (int)Capability_Keys.Cap_Update;
                Desp.Device_Category_ID = (int)Category_ID_Enum.GCC;
                Desp.Device_ID = 0;
                Desp.Device_Desp_Name = "Update_Center";
                Desp.Ext_Desp = new Dictionary<string, string>();
                Desp.Ext_Desp.Add(Key, "");
                if (UI_Event != null)
                {
                    UI_Event(new List<Device_Capability_Desp> { Desp });
                }
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Send_Event", ex.Message);
            }
        }
    }
}
