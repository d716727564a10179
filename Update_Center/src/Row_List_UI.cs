/*
 * Builds one row of an update list as a WPF Grid from an UpdateItemInfo. The layout is chosen when
 * the row is constructed: a selectable update row with a description link, progress bar and
 * status, or a read-only installed row. The constructor sets Grid.Row on UI_Grid to the given
 * index, which takes effect once UI_Grid sits in a parent Grid. After that, Set_Status drives
 * progress, Set_Check_Box_Enabled locks selection, Get_Run_Flag classifies the item, and Clear_All
 * drops the controls and references.
 */
using LorroRen;
using GCC_Main_COMM_Fun;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace Update_Center
{
    public class Row_List_UI
    {
        /// <summary>
        /// The row's root element; every control the constructor creates becomes its child.
        /// </summary>
        public Grid UI_Grid;
        /// <summary>
        /// The item the row was built from. Get_Run_Flag reads it, so it needs this to be non-null
        /// and must not follow Clear_All.
        /// </summary>
        public UpdateItemInfo mUpdtae_info;

        private CheckBox Sel_Ceeck_Box { get; set; }
        private TextBlock txtType { get; set; }
        private TextBlock txtProduct { get; set; }
        private TextBlock txtVersion { get; set; }
        private TextBlock txtNVersion { get; set; }
        private TextBlock txtDescription { get; set; }
        private TextBlock txtFileSize { get; set; }
        private TextBlock txtReqRestart { get; set; }
        private TextBlock txtStatus { get; set; }
        private ProgressBar Pro_bar { get; set; }
        private Hyperlink Desp_Link { get; set; }

        /// <summary>
        /// Empties UI_Grid and nulls every reference, but does not remove UI_Grid from its parent.
        /// Afterwards Set_Status only logs a null-reference error, while Set_Check_Box_Enabled and
        /// Get_Run_Flag throw.
        /// </summary>
        public void Clear_All()
        {
            UI_Grid.Children.Clear();
            Sel_Ceeck_Box=null;
            txtType = null;
            txtProduct = null;
            txtVersion = null;
            txtNVersion = null;
            txtDescription = null;
            txtFileSize = null;
            txtReqRestart = null;
            txtStatus = null;
            Pro_bar = null;
            Desp_Link = null;

            mUpdtae_info = null;
            UI_Grid = null;
        }

        /// <summary>
        /// Created with each row; Desp_Link_Click replaces it with a fresh dialog before each
        /// showing, because a closed WPF window cannot be shown again.
        /// </summary>
        Desp_msg Msg_window = new Desp_msg();


        /// <summary>
        /// Show_Flag 0 builds the update layout; any other value builds the installed layout.
        /// Style_dictionary must hold UI_Text_Style, and for the update layout also
        /// GbtSquareCheckBoxStyle and GbtProgressBarStyle. A missing key throws
        /// KeyNotFoundException, which the catch only logs, leaving a partly built row.
        /// </summary>
        public Row_List_UI(UpdateItemInfo Updtae_info, int Index, RoutedEventHandler Click_Event_Fun, Dictionary<string, Style> Style_dictionary,int Show_Flag)
        {
            try
            {
                mUpdtae_info = Updtae_info;
                UI_Grid = new Grid();
                Grid.SetRow(UI_Grid, Index);

                // Nine columns: eight fixed widths totalling 2160 units
                // (750+250+200+200+250+250+160+100) and a last default star column that takes the
                // remaining width.
                ColumnDefinition col0 = new ColumnDefinition();
                col0.Width = new GridLength(750);
                UI_Grid.ColumnDefinitions.Add(col0);
                ColumnDefinition col1 = new ColumnDefinition();
                col1.Width = new GridLength(250);
                UI_Grid.ColumnDefinitions.Add(col1);
                ColumnDefinition col2 = new ColumnDefinition();
                col2.Width = new GridLength(200);
                UI_Grid.ColumnDefinitions.Add(col2);
                ColumnDefinition col3 = new ColumnDefinition();
                col3.Width = new GridLength(200);
                UI_Grid.ColumnDefinitions.Add(col3);
                ColumnDefinition col4 = new ColumnDefinition();
                col4.Width = new GridLength(250);
                UI_Grid.ColumnDefinitions.Add(col4);
                ColumnDefinition col5 = new ColumnDefinition();
                col5.Width = new GridLength(250);
                UI_Grid.ColumnDefinitions.Add(col5);
                ColumnDefinition col6 = new ColumnDefinition();
                col6.Width = new GridLength(160);
                UI_Grid.ColumnDefinitions.Add(col6);
                ColumnDefinition col7 = new ColumnDefinition();
                col7.Width = new GridLength(100);
                UI_Grid.ColumnDefinitions.Add(col7);
                ColumnDefinition col8 = new ColumnDefinition();
                UI_Grid.ColumnDefinitions.Add(col8);

                if (Show_Flag==0)
                {

                    // Uid carries the row index and Tag the item, so the shared Click_Event_Fun
                    // can tell which row was clicked.
                    Sel_Ceeck_Box = new CheckBox();
                    Sel_Ceeck_Box.Uid = Index.ToString();
                    Sel_Ceeck_Box.Tag = Updtae_info;
                    Sel_Ceeck_Box.Style = Style_dictionary["GbtSquareCheckBoxStyle"];
                    Sel_Ceeck_Box.Content = Updtae_info.Name;

                    // IsChecked binds two-way by default, so a click writes the new state into the
                    // item's isSelected and selection lives in the data object.
                    Binding SelectedPropertyBinding = new Binding("isSelected");
                    SelectedPropertyBinding.Source = Updtae_info;
                    Sel_Ceeck_Box.SetBinding(CheckBox.IsCheckedProperty, SelectedPropertyBinding);
                    Sel_Ceeck_Box.Click += Click_Event_Fun;
                    Grid.SetColumn(Sel_Ceeck_Box, 0);

                    txtType = new TextBlock();
                    txtType.Style = Style_dictionary["UI_Text_Style"];
                    txtType.Text = Updtae_info.ItemType.ToString();
                    Grid.SetColumn(txtType, 2);

                    txtProduct = new TextBlock();
                    txtProduct.Style = Style_dictionary["UI_Text_Style"];
                    txtProduct.Text = Get_Product_String(Updtae_info.Product);
                    Grid.SetColumn(txtProduct, 1);

                    txtVersion = new TextBlock();
                    txtVersion.Style = Style_dictionary["UI_Text_Style"];
                    txtVersion.Text = Updtae_info.Version;
                    Grid.SetColumn(txtVersion, 3);

                    txtNVersion = new TextBlock();
                    txtNVersion.Style = Style_dictionary["UI_Text_Style"];
                    txtNVersion.Text = Updtae_info.NewVersion;
                    Grid.SetColumn(txtNVersion, 4);

                
                        // The Detail link exists only when the item has an ItemDescription.
                        // Otherwise column 5 stays empty and txtDescription stays null, which the
                        // add step checks.
                        if (Updtae_info.ItemDescription != null)
                        {
                            txtDescription = new TextBlock();
                            Desp_Link = new Hyperlink();
                            Desp_Link.FontSize = 25;
                            Desp_Link.Inlines.Add("Detail...");
                            Desp_Link.Click += Desp_Link_Click;
                            // The description text travels in the link's Tag, and Desp_Link_Click
                            // casts it back to string.
                            Desp_Link.Tag = Updtae_info.ItemDescription.Descriptions;
                            txtDescription.Inlines.Add(Desp_Link);
                            Grid.SetColumn(txtDescription, 5);
                        }
                    

                    txtFileSize = new TextBlock();
                    txtFileSize.Style = Style_dictionary["UI_Text_Style"];
                    txtFileSize.Text = Updtae_info.FileSize;
                    Grid.SetColumn(txtFileSize, 6);

                    txtReqRestart = new TextBlock();
                    txtReqRestart.Style = Style_dictionary["UI_Text_Style"];
                    txtReqRestart.Text = Updtae_info.RequireRestart.ToString();
                    Grid.SetColumn(txtReqRestart, 7);

                    // The 0–100 range lets Set_Status pass a percentage. The bar stays hidden
                    // until the first Set_Status call.
                    Pro_bar = new ProgressBar();
                    Pro_bar.Style = Style_dictionary["GbtProgressBarStyle"];

                    Pro_bar.Minimum = 0;
                    Pro_bar.Maximum = 100;
                    Pro_bar.Width = 200;
                    Pro_bar.Height = 30;
                    Pro_bar.Value = 0;
                    Pro_bar.VerticalAlignment = VerticalAlignment.Top;
                    Pro_bar.Visibility = Visibility.Hidden;
                    Grid.SetColumn(Pro_bar, 8);

                    // Shares column 8 with the progress bar; both are top-aligned in the same
                    // cell.
                    txtStatus = new TextBlock();
                    txtStatus.Style = Style_dictionary["UI_Text_Style"];
                    txtStatus.Text = "";
                    txtStatus.VerticalAlignment = VerticalAlignment.Top;
                    txtStatus.HorizontalAlignment = HorizontalAlignment.Center;
                    Grid.SetColumn(txtStatus, 8);

                    // Children added later draw on top, so txtStatus, added last, renders over the
                    // progress bar in column 8.
                    UI_Grid.Children.Add(Sel_Ceeck_Box);
                    UI_Grid.Children.Add(txtType);
                    UI_Grid.Children.Add(txtProduct);
                    UI_Grid.Children.Add(txtVersion);
                    UI_Grid.Children.Add(txtNVersion);
                    if (txtDescription != null)
                    {
                        UI_Grid.Children.Add(txtDescription);
                    }
                    UI_Grid.Children.Add(txtFileSize);
                    UI_Grid.Children.Add(txtReqRestart);
                    UI_Grid.Children.Add(Pro_bar);
                    UI_Grid.Children.Add(txtStatus);
                }
                else // installed list
                {
                    
                        // The installed layout shows the name as plain text instead of a checkbox
                        // and fills only columns 0–3. Sel_Ceeck_Box, txtStatus and Pro_bar stay
                        // null on such a row.
                        TextBlock txtName = new TextBlock();
                        txtName.Style = Style_dictionary["UI_Text_Style"];
                        txtName.Text = Updtae_info.Name;
                        Grid.SetColumn(txtName, 0);



                        txtType = new TextBlock();
                        txtType.Style = Style_dictionary["UI_Text_Style"];
                        txtType.Text = Updtae_info.ItemType.ToString();
                        Grid.SetColumn(txtType, 2);

                        txtProduct = new TextBlock();
                        txtProduct.Style = Style_dictionary["UI_Text_Style"];
                        txtProduct.Text = Get_Product_String(Updtae_info.Product);
                        Grid.SetColumn(txtProduct, 1);

                        txtVersion = new TextBlock();
                        txtVersion.Style = Style_dictionary["UI_Text_Style"];
                        txtVersion.Text = Updtae_info.Version;
                        Grid.SetColumn(txtVersion, 3);


                        UI_Grid.Children.Add(txtName);
                        UI_Grid.Children.Add(txtType);
                        UI_Grid.Children.Add(txtProduct);
                        UI_Grid.Children.Add(txtVersion);
                    
                }
            }
            catch (Exception ex)
            {
                // The failure is logged under "Row_List_UI" and swallowed, so construction still
                // returns an object whose grid may be incomplete.
                Log_Fun.Save_to_Log("Row_List_UI", ex.Message);
            }
        }

        /// <summary>
        /// Shows the item's description modally in the OK-style panel; ShowDialog blocks until that
        /// dialog closes.
        /// </summary>
        private void Desp_Link_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Msg_window = new Desp_msg();
                Hyperlink Link = (Hyperlink)sender;
                string Temp_Desp = (string)Link.Tag;
                Msg_window.Set_Msg(Temp_Desp, (int)MSG_TYPE.EXIT);
                Msg_window.ShowDialog();
            }
            catch(Exception ex)
            {
                string Err_Msg=ex.Message;
            }
        }
        /// <summary>
        /// Status_value is a percentage for the 0–100 bar, and the ProgressBar coerces values
        /// outside that range (150 shows as 100). The first call reveals the bar. On an installed
        /// row the null controls cause an exception that is logged under "Set_Status".
        /// </summary>
        public void Set_Status(int Status_value,string Status_Text)
        {
            try
            {
                txtStatus.Text = Status_Text;
                if (Pro_bar.Visibility != Visibility.Visible)
                {
                    Pro_bar.Visibility = Visibility.Visible;
                }
                Pro_bar.Value = Status_value;
            }
            catch (Exception ex)
            {
                Log_Fun.Save_to_Log("Set_Status", ex.Message);
            }
        }

        /// <summary>
        /// Category_ID_Enum.None is displayed as "GCC component"; any other product shows its enum
        /// name.
        /// </summary>
        private string Get_Product_String(Category_ID_Enum Type)
        {
            string Show_Str = "";
            if (Type == Category_ID_Enum.None)
            {
                Show_Str = "GCC component";
            }
            else
            {
                Show_Str = Type.ToString();
            }
            return Show_Str;
        }
        /// <summary>
        /// Returns 1 for a Software item whose product is GBT_Center, 2 for an OS_Patch item with
        /// product None, and 0 otherwise. For example, a Software item with product None gives 0.
        /// </summary>
        public int Get_Run_Flag()
        {
            int Type = 0;
            if((mUpdtae_info.ItemType== UpdateType.Software)&& (mUpdtae_info.Product== Category_ID_Enum.GBT_Center))
            {
                Type = 1;
            }
            else if((mUpdtae_info.ItemType == UpdateType.OS_Patch)&&(mUpdtae_info.Product==Category_ID_Enum.None))
            {
                Type = 2;
            }
            return Type;
        }
        /// <summary>
        /// Works only on rows built with Show_Flag 0, since other rows have no checkbox.
        /// </summary>
        public void Set_Check_Box_Enabled(bool Value)
        {
            Sel_Ceeck_Box.IsEnabled = Value;
        }
    }
}
