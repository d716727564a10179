/*
 * Runs a WPF color picker panel in which a color wheel, eight preset buttons, eight custom-color
 * buttons and the RGB and hex text boxes all drive one preview swatch and one marker on the wheel.
 * The constructor works out the config and log paths, builds the wheel bitmap and wires every
 * button to one click handler. The Loaded handler then fills the custom buttons from the XML
 * config. A pick is previewed while the mouse is down or dragging, and it is reported to hosts as
 * a bubbling OnColorChange event on release, on Enter in a text box, or on a button click.
 * iQscBtnSelected and bStrawChecked decide whether a wheel pick is also stored into a custom
 * button and written back to the XML file.
 */
using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Input;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UIEffect;
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace Color_Setting_Usercontrol
{
    /// <summary>
    /// color_setting.xaml 的互動邏輯
    /// </summary>
    public partial class ucColorPicker : UserControl
    {
        /// <summary>
        /// Holds the last color raised to hosts or set through ColorValue. RaiseUserEvent stores it
        /// with the top byte cleared, so after a pick the getter gives six or fewer digits.
        /// </summary>
        private uint cur_color = 0u;
        /// <summary>
        /// Index of the selected button: 0 for none, 1 to 8 for the preset buttons and 9 to 16 for
        /// the custom buttons, matching the cases in unselect_QscBtn and MemCusColor.
        /// </summary>
        private int iQscBtnSelected = 0;
        /// <summary>
        /// When true, a color picked on the wheel is also written into the selected custom button
        /// and saved. qscButton_Click sets it for indexes above 8.
        /// </summary>
        private bool bStrawChecked = false;
        /// <summary>
        /// Built once by Ini_Color_Wheel. Every mapping between wheel points and colors goes
        /// through it, so those methods rely on the constructor having run first.
        /// </summary>
        private WPF_Color_wheel Color_wheel_Obj = null;
        private System.Drawing.Bitmap Color_Wheel_BMP = null;
        /// <summary>
        /// Registered with Bubble routing so the event climbs from this control through its
        /// ancestors. The OnColorChange accessors below attach handlers to it.
        /// </summary>
        public static readonly RoutedEvent OnColorChangeEvent =
            EventManager.RegisterRoutedEvent(
                "OnColorChange", RoutingStrategy.Bubble, typeof(ColorChangeEventHandler),
                typeof(ucColorPicker));

        public string ColorValue
        {
            get {
                // Gives hex with no padding or prefix: cur_color 0x0000FF gives "FF", and 0x112233
                // gives "112233".
                return cur_color.ToString("X");
            }
            set {
                // Accepts bare hex digits only. A "#" or "0x" prefix throws FormatException, and
                // more than eight digits throws OverflowException. A pick made in the panel
                // replaces cur_color with the value raised to hosts (see RaiseUserEvent).
                cur_color = uint.Parse(value, NumberStyles.HexNumber);
                // Updates the preview, text boxes and marker only. No OnColorChange event is
                // raised for a value set here.
                this.SetColor(Color_Fun.Int_To_Color(cur_color));
            }
        }

        #region config
        /// <summary>
        /// Directory of this assembly, ending in a backslash, filled in by the constructor.
        /// </summary>
        string szAssemblyPath = "";
        /// <summary>
        /// Starts as a bare file name. The constructor prefixes the assembly directory, or swaps in
        /// the working directory when that file is absent.
        /// </summary>
        string cfgXml = "rgbcfg.xml";
        Color[] CusColorArry = new Color[9];
        #endregion


        public ucColorPicker()
        {
            InitializeComponent();
            Assembly assem = Assembly.GetExecutingAssembly();
            szAssemblyPath = assem.Location;
            // Keeps everything up to and including the last backslash, so dir\sub\x.dll becomes
            // dir\sub\.
            int iLastIdx = szAssemblyPath.LastIndexOf('\\');
            szAssemblyPath = szAssemblyPath.Substring(0, (iLastIdx + 1));
            // Log output goes beside the assembly, and this is set before the first wrLog call
            // below.
            LogFile.m_logfile = szAssemblyPath + "Color_Setting_Usercontrol_Log.txt";
            cfgXml = cfgXml.Insert(0, szAssemblyPath);
            // The working-directory fallback is not checked here. LoadCusColorSetting and
            // SaveCusColorSetting test File.Exists themselves and do nothing when the file is
            // missing.
            if (!File.Exists(cfgXml))
            {
                cfgXml = Environment.CurrentDirectory + "\\rgbcfg.xml";
            }
            LogFile.wrLog("[msg_25]: cfgXml path_2 = " + cfgXml, false);
            // Must follow InitializeComponent, because it reads the Width and Height of
            // Color_Wheel_image from the loaded XAML.
            Ini_Color_Wheel();

            // All sixteen buttons share one handler, which tells them apart through GetBtnIndex.
            btn_qscRed.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscYellow.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscGreen.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscCyanBlue.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscBlue.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscPurple.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscOrange.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_qscWhite.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor1.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor2.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor3.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor4.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor5.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor6.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor7.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
            btn_CusColor8.NotifySelectedEvent += new EventHandler<QscBtnSelectedEventArgs>(qscButton_Click);
        }

        /// <summary>
        /// 設定顏色
        /// </summary>
        /// <param name="_c"></param>
        public void SetColor(Color _c)
        {
            SolidColorBrush sBrush = new SolidColorBrush(_c);
            Colo_Prv.Fill = sBrush;
            _c = sBrush.Color;
            FillColorHexToTextBox(_c);

            // The wheel works on System.Drawing colors, so the WPF color is copied channel by
            // channel, alpha included, before asking the wheel for its point.
            System.Drawing.Color mSwcolor = System.Drawing.Color.FromArgb(_c.A, _c.R, _c.G, _c.B);
            Point _pt = Color_wheel_Obj.Get_Color_Point(new WPF_Color_wheel.HSLColor(mSwcolor), Color_Wheel_image.Width, Color_Wheel_image.Height);
            // Besides placing the marker, this clears the visual selection of a preset button
            // (indexes 1 to 8).
            Set_Sel_Ellipse_Pos(_pt, Visibility.Visible);
        }

        public void SetColor(uint iColor)
        {
            SetColor(Color_Fun.Int_To_Color(iColor));
        }

        public void SetCusColorArray(int idx, Color _c)
        {
            SolidColorBrush sBrush = new SolidColorBrush(_c);
        }

        public event ColorChangeEventHandler OnColorChange
        {
            // Handlers are stored on this element under OnColorChangeEvent rather than in a
            // delegate field, as with any routed-event wrapper.
            add { AddHandler(OnColorChangeEvent, value); }
            remove { RemoveHandler(OnColorChangeEvent, value); }
        }

        #region Private
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LogFile.wrLog("[msg_414]: UserControl_Loaded() is called.", false);
            // Runs on every Loaded, so a control that is removed and added again reads the file
            // again.
            LoadCusColorSetting();
        }

        /// <summary>
        /// 載入自訂按鈕顏色
        /// </summary>
        private void LoadCusColorSetting()
        {
            System.Xml.XmlDocument cfgDoc = new System.Xml.XmlDocument();
            // With no file, the custom buttons keep their current colors.
            if (!File.Exists(cfgXml))
            {
                return;
            }
            try
            {
                // A load failure, or a missing html/cus_colors element (SelectSingleNode returns
                // null, so ChildNodes throws), ends in the outer catch with no button changed.
                cfgDoc.Load(cfgXml);
                XmlNodeList nodeList = cfgDoc.SelectSingleNode("html/cus_colors").ChildNodes;
                foreach (XmlNode node in nodeList)
                {
                    // A node that is not an element, or whose cval is not hex, is skipped by this
                    // inner catch while the rest still load.
                    try
                    {
                        XmlElement ele = (XmlElement)node;
                        string _CusColorIdx = ele.GetAttribute("idx");
                        // cval is read as bare hex, so cval="00FF8000" gives 0xFF8000. A "#"
                        // prefix fails the parse and skips the node.
                        uint _CusColorValue = uint.Parse(ele.GetAttribute("cval"), System.Globalization.NumberStyles.HexNumber);
                        Color _color = Color_Fun.Int_To_Color(_CusColorValue);
                        // idx is matched as text "0" to "7" against custom buttons 1 to 8. Any
                        // other value is ignored, and a repeated idx lets the later node win.
                        switch (_CusColorIdx)
                        {
                            case "0":
                                btn_CusColor1.SetFg(_CusColorValue);
                                break;
                            case "1":
                                btn_CusColor2.SetFg(_CusColorValue);
                                break;
                            case "2":
                                btn_CusColor3.SetFg(_CusColorValue);
                                break;
                            case "3":
                                btn_CusColor4.SetFg(_CusColorValue);
                                break;
                            case "4":
                                btn_CusColor5.SetFg(_CusColorValue);
                                break;
                            case "5":
                                btn_CusColor6.SetFg(_CusColorValue);
                                break;
                            case "6":
                                btn_CusColor7.SetFg(_CusColorValue);
                                break;
                            case "7":
                                btn_CusColor8.SetFg(_CusColorValue);
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex) { }
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// 取得自訂按鈕顏色
        /// </summary>
        /// <param name="idx"></param>
        /// <param name="_c"></param>
        /// <returns></returns>
        private bool GetCusBtnColor(int idx, out Color _c)
        {
            // Indexes 0 to 7 map to custom buttons 1 to 8. Any other index gives light grey (240,
            // 240, 240) and returns false.
            bool bRet = true;
            switch (idx)
            {
                case 0:
                    _c = btn_CusColor1.GetColorBrush().Color;
                    break;
                case 1:
                    _c = btn_CusColor2.GetColorBrush().Color;
                    break;
                case 2:
                    _c = btn_CusColor3.GetColorBrush().Color;
                    break;
                case 3:
                    _c = btn_CusColor4.GetColorBrush().Color;
                    break;
                case 4:
                    _c = btn_CusColor5.GetColorBrush().Color;
                    break;
                case 5:
                    _c = btn_CusColor6.GetColorBrush().Color;
                    break;
                case 6:
                    _c = btn_CusColor7.GetColorBrush().Color;
                    break;
                case 7:
                    _c = btn_CusColor8.GetColorBrush().Color;
                    break;
                default:
                    _c = Color.FromRgb(240, 240, 240);
                    return false;
            }
            return bRet;
        }

        /// <summary>
        /// 取得自訂按鈕所有顏色
        /// </summary>
        /// <param name="_lstCusColor"></param>
        private void GetAllCusColor(ref List<uint> _lstCusColor)
        {
            // Always appends eight values in button order, so a caller passing an empty list gets
            // index i matching custom button i+1.
            for (int i = 0; i < 8; i++)
            {
                Color _c;
                GetCusBtnColor(i, out _c);
                // The mask drops the top byte, so saved values carry no alpha: a color that
                // converts to 0xFFFF8000 is stored as 0xFF8000.
                _lstCusColor.Add(Color_Fun.Color_To_Int(_c) & 0xFFFFFF);
            }
        }

        /// <summary>
        /// 儲存自訂按鈕顏色
        /// </summary>
        private void SaveCusColorSetting()
        {
            System.Xml.XmlDocument cfgDoc = new System.Xml.XmlDocument();
            List<uint> _lstCusColor = new List<uint>();
            // Position in _lstCusColor for the next child node.
            int li_col = 0;
            // A save only updates an existing file; nothing is created when the file is missing.
            if (!File.Exists(cfgXml))
            {
                return;
            }
            // 取得原始設定
            GetAllCusColor(ref _lstCusColor);
            try
            {
                cfgDoc.Load(cfgXml);
                XmlNodeList nodeList = cfgDoc.SelectSingleNode("html/cus_colors").ChildNodes;
                // Values are written in child-node order, not by each node's idx attribute. The
                // file's node order must match the button order for a save and a later load to
                // agree.
                foreach (XmlNode node in nodeList)
                {
                    // X8 pads to eight digits, so 0xFF8000 is written as "00FF8000". A ninth child
                    // throws ArgumentOutOfRangeException and a node without cval throws on Value;
                    // both end the loop in the catch below, keeping the values already set.
                    node.Attributes["cval"].Value = _lstCusColor[li_col++].ToString("X8");
                }
            }
            catch (Exception ex) { }
            // 儲存顏色
            // A file that did not load leaves no root element to save, and stays as it is.
            if (cfgDoc.DocumentElement != null)
            {
                cfgDoc.Save(cfgXml);
            }
        }

        private void FillColorHexToTextBox(Color _color)
        {
            // The R, G and B boxes get decimal byte values, for example 255, 128 and 0.
            txbx_cR.Text = _color.R.ToString();
            txbx_cG.Text = _color.G.ToString();
            txbx_cB.Text = _color.B.ToString();
            // WPF formats an sRGB color as "#AARRGGBB". Substring(3) drops the "#" and the alpha,
            // so #FFFF8000 shows as "FF8000".
            string strColorHexValue = _color.ToString();
            txbx_cHex.Text = strColorHexValue.Substring(3);
        }

        /// <summary>
        /// 取消Quick Select Color按鈕選擇
        /// </summary>
        /// <param name="iSelected"></param>
        private void unselect_QscBtn(int iSelected)
        {
            // Only clears the button's bSelected flag, and iQscBtnSelected keeps its value. 0 and
            // unknown indexes do nothing.
            switch (iSelected)
            {
                case 1:
                    btn_qscRed.bSelected = false;
                    break;
                case 2:
                    btn_qscYellow.bSelected = false;
                    break;
                case 3:
                    btn_qscGreen.bSelected = false;
                    break;
                case 4:
                    btn_qscCyanBlue.bSelected = false;
                    break;
                case 5:
                    btn_qscBlue.bSelected = false;
                    break;
                case 6:
                    btn_qscPurple.bSelected = false;
                    break;
                case 7:
                    btn_qscOrange.bSelected = false;
                    break;
                case 8:
                    btn_qscWhite.bSelected = false;
                    break;
                case 9:
                    btn_CusColor1.bSelected = false;
                    break;
                case 10:
                    btn_CusColor2.bSelected = false;
                    break;
                case 11:
                    btn_CusColor3.bSelected = false;
                    break;
                case 12:
                    btn_CusColor4.bSelected = false;
                    break;
                case 13:
                    btn_CusColor5.bSelected = false;
                    break;
                case 14:
                    btn_CusColor6.bSelected = false;
                    break;
                case 15:
                    btn_CusColor7.bSelected = false;
                    break;
                case 16:
                    btn_CusColor8.bSelected = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 激發事件
        /// </summary>
        /// <param name="Color_value"></param>
        private void RaiseUserEvent(uint Color_value)
        {
            ColorEvent raiseEvent = new ColorEvent(OnColorChangeEvent, this);
            // The top byte is cleared for both the event and cur_color, so 0xFFFF8000 is reported
            // as 0x00FF8000.
            raiseEvent.Color_Value = Color_value & 0x00FFFFFF;
            // cur_color is updated before the event is raised, so handlers that read ColorValue
            // already see the new color.
            cur_color = raiseEvent.Color_Value;
            RaiseEvent(raiseEvent);
        }

        /// <summary>
        /// 條列按鈕選到的自訂色
        /// </summary>
        /// <param name="_c"></param>
        private void MemCusColor(uint _c)
        {
            // Only a selected custom button (indexes 9 to 16) takes the color. For any other index
            // the method returns before saving, so the file is not rewritten.
            switch (iQscBtnSelected)
            {
                case 9:
                    btn_CusColor1.SetFg(_c);
                    break;
                case 10:
                    btn_CusColor2.SetFg(_c);
                    break;
                case 11:
                    btn_CusColor3.SetFg(_c);
                    break;
                case 12:
                    btn_CusColor4.SetFg(_c);
                    break;
                case 13:
                    btn_CusColor5.SetFg(_c);
                    break;
                case 14:
                    btn_CusColor6.SetFg(_c);
                    break;
                case 15:
                    btn_CusColor7.SetFg(_c);
                    break;
                case 16:
                    btn_CusColor8.SetFg(_c);
                    break;
                default:
                    return;
            }
            // Each change rewrites all eight custom colors to the XML file.
            SaveCusColorSetting();
        }

        /// <summary>
        /// 取得自訂按鈕名稱
        /// </summary>
        /// <returns></returns>
        private string GetCusColorButtonName()
        {
            return "";
        }

        /// <summary>
        /// 初始化色環
        /// </summary>
        private void Ini_Color_Wheel()
        {
            // The null check keeps the bitmap from being rebuilt if this is called again.
            if (Color_wheel_Obj == null)
            {
                // The bitmap size comes from UI_Gdi.Get_Copy_Size applied to the image's layout
                // size and UI_Gdi.Get_DIP. The ImageSource below is made at the plain layout size.
                System.Drawing.Size wheel_SizeToWPF = UI_Gdi.Get_Copy_Size(new System.Drawing.Size((int)Color_Wheel_image.Width, (int)Color_Wheel_image.Height), UI_Gdi.Get_DIP());
                Color_wheel_Obj = new WPF_Color_wheel(wheel_SizeToWPF.Width, wheel_SizeToWPF.Height);
                Color_Wheel_BMP = Color_wheel_Obj.Whelle_Bmp;
                Color_Wheel_image.Source = UI_Gdi.Bitmap_to_imagesource(Color_Wheel_BMP, (int)Color_Wheel_image.Width, (int)Color_Wheel_image.Height);
            }
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled drops the typed text, so any input containing a non-digit is
            // rejected. Values above 255 still get through and are refused later by
            // GetTxBoxInputColor.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// 滴管按鈕
        /// </summary>
        /// <param name="_cb"></param>
        private void HandleCheckState(CheckBox _cb)
        {
            this.bStrawChecked = _cb.IsChecked.Value;
            if (bStrawChecked)
            {
                // The Straw cursor is looked up in this control's own Resources.
                Color_Wheel_image.Cursor = (System.Windows.Input.Cursor)this.Resources["Straw"];
            }
            else
            {
                Color_Wheel_image.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// 取得輸入色票值
        /// </summary>
        /// <returns></returns>
        private bool GetTxBoxInputColor(ref uint uColor)
        {
            bool bRet = true;
            int iColorValue = 0;
            // Starts opaque, then ORs in R<<16, G<<8 and B, so 255, 128, 0 gives 0xFFFF8000.
            uColor = 0xFF000000;
            try
            {
                iColorValue = int.Parse(txbx_cR.Text);
                if (iColorValue > 255)
                {
                    // An out-of-range channel returns false with uColor only partly built, so the
                    // value is meaningful only when the result is true.
                    return false;
                }
                uColor |= (uint)(iColorValue << 16);
                iColorValue = int.Parse(txbx_cG.Text);
                if (iColorValue > 255)
                {
                    return false;
                }
                uColor |= (uint)(iColorValue << 8);
                iColorValue = int.Parse(txbx_cB.Text);
                if (iColorValue > 255)
                {
                    return false;
                }
                uColor |= (uint)iColorValue;
            }
            catch (Exception ex)
            {
                // Empty boxes, or numbers too large for int, land here and reset uColor to 0.
                uColor = 0;
                bRet = false;
            }
            return bRet;
        }

        private void Color_Wheel_image_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging only previews the color; the event is raised on button release.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point _pt = e.GetPosition(Color_Wheel_image);
                Get_Sel_Color(_pt, true);
            }
        }

        private void Color_Wheel_image_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Uses the wheel's last stored selection, so releasing off the wheel reports the last
            // point that was on it. FromRgb makes the color opaque before conversion.
            uint colorValue = Color_Fun.Color_To_Int(Color.FromRgb(Color_wheel_Obj.Selected_Color.Color.R, Color_wheel_Obj.Selected_Color.Color.G, Color_wheel_Obj.Selected_Color.Color.B));
            // In straw mode the pick also replaces the selected custom button's color and saves
            // the file. Otherwise only a preset selection is cleared.
            if (bStrawChecked)
            {
                MemCusColor(colorValue);
            }
            else if (iQscBtnSelected > 0 && iQscBtnSelected < 9)
            {
                unselect_QscBtn(iQscBtnSelected);
            }
            this.RaiseUserEvent(colorValue);
            // Handling the preview event also keeps the matching MouseLeftButtonUp from being
            // raised along this route.
            e.Handled = true;
        }

        private void Color_Wheel_image_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Point _pt = e.GetPosition(Color_Wheel_image);
            Get_Sel_Color(_pt, true);
            e.Handled = true;
        }

        private void Get_Sel_Color(System.Windows.Point mouse_point, bool Show_Text)
        {
            // The wheel returns false when the point maps to no color. The marker is then hidden,
            // and the preview and text boxes keep the previous color.
            if (Color_wheel_Obj.Get_Sel_Color(mouse_point, Color_Wheel_image.Width, Color_Wheel_image.Height))
            {
                Set_Sel_Ellipse_Pos(mouse_point, Visibility.Visible);
                Color SelColor = Color.FromRgb(Color_wheel_Obj.Selected_Color.Color.R, Color_wheel_Obj.Selected_Color.Color.G, Color_wheel_Obj.Selected_Color.Color.B);

                SolidColorBrush sBrush = new SolidColorBrush(SelColor);
                Colo_Prv.Fill = sBrush;
                FillColorHexToTextBox(SelColor);
            }
            else
            {
                Set_Sel_Ellipse_Pos(mouse_point, Visibility.Hidden);
            }
        }

        private void Set_Sel_Ellipse_Pos(System.Windows.Point Mouse_point, System.Windows.Visibility Vis)
        {
            // Offsets by half the marker size so it is centered on the point: a 10x10 marker at
            // (100, 50) gets Left 95 and Top 45.
            Canvas.SetLeft(Sel_Ellipse, Mouse_point.X - (Sel_Ellipse.Width / 2));
            Canvas.SetTop(Sel_Ellipse, Mouse_point.Y - (Sel_Ellipse.Height / 2));
            if (Sel_Ellipse.Visibility != Vis)
            {
                Sel_Ellipse.Visibility = Vis;
            }
            // Any marker move drops the visual selection of a preset button but keeps a custom
            // button (9 to 16) selected, so straw mode still knows which custom button to fill.
            if (iQscBtnSelected > 0 && iQscBtnSelected < 9)
            {
                unselect_QscBtn(iQscBtnSelected);
            }
        }

        /// <summary>
        /// 設定選擇的顏色
        /// </summary>
        /// <param name="sBrush"></param>
        private void PickColor(SolidColorBrush sBrush)
        {
            // Follows the same display steps as SetColor, but also raises OnColorChange and so
            // updates cur_color.
            Colo_Prv.Fill = sBrush;
            Color SelColor = sBrush.Color;
            FillColorHexToTextBox(SelColor);
            System.Drawing.Color mSwcolor = System.Drawing.Color.FromArgb(SelColor.A, SelColor.R, SelColor.G, SelColor.B);
            Point _pt = Color_wheel_Obj.Get_Color_Point(new WPF_Color_wheel.HSLColor(mSwcolor), Color_Wheel_image.Width, Color_Wheel_image.Height);
            Set_Sel_Ellipse_Pos(_pt, Visibility.Visible);
            RaiseUserEvent(Color_Fun.Color_To_Int(SelColor));
        }
        #endregion

        #region Event

        private void qscButton_Click(object sender, QscBtnSelectedEventArgs e)
        {
            // Senders other than a ucQSCButton are ignored.
            ucQSCButton btn = sender as ucQSCButton;
            if (btn == null)
            {
                return;
            }
            // Clears the previous button before the new index is stored.
            unselect_QscBtn(iQscBtnSelected);
            Colo_Prv.Fill = btn.GetColorBrush();
            Color SelColor = btn.GetColorBrush().Color;
            FillColorHexToTextBox(SelColor);
            System.Drawing.Color mSwcolor = System.Drawing.Color.FromArgb(SelColor.A, SelColor.R, SelColor.G, SelColor.B);
            // Set_Sel_Ellipse_Pos runs while iQscBtnSelected still holds the old index, so the
            // button just clicked is not cleared by it.
            Set_Sel_Ellipse_Pos(Color_wheel_Obj.Get_Color_Point(new WPF_Color_wheel.HSLColor(mSwcolor), Color_Wheel_image.Width, Color_Wheel_image.Height), Visibility.Visible);
            // No event is raised when the button's color converts to exactly 0xFF000000, though
            // the preview and marker still change.
            if (Color_Fun.Color_To_Int(SelColor) != 0xFF000000)
            {
                RaiseUserEvent(Color_Fun.Color_To_Int(SelColor));
            }
            iQscBtnSelected = btn.GetBtnIndex();
            // Choosing a custom button turns straw mode on, so the next wheel pick is stored into
            // it. Choosing a preset turns it off.
            bStrawChecked = iQscBtnSelected > 8 ? true : false;
        }

        private void CusColorButton_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void CusColorButton_MouseLeave(object sender, MouseEventArgs e)
        {
            Button _btn = sender as Button;
            if (_btn == null)
            {
                return;
            }
            if (_btn.Name == GetCusColorButtonName())
            {
            }
        }

        #endregion // Event

        #region Button Click
        private void btn_Colorless_Click(object sender, RoutedEventArgs e)
        {
            SolidColorBrush sBrush = new SolidColorBrush(Color.FromRgb(240, 240, 240));
        }

        #endregion // Button Click

        #region Check Button Click

        private void ckbx_Staw_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void ckbx_Staw_Unchecked(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region Text Input


        private void txbx_KeyDown(object sender, KeyEventArgs e)
        {
            uint uColor = 0;
            // Only Enter is handled. Other keys return without setting Handled, so the text box
            // still receives them.
            switch (e.Key)
            {
                case Key.Return:
                    // Invalid input changes nothing, but the Enter key is still marked handled.
                    if (GetTxBoxInputColor(ref uColor))
                    {
                        Color SelColor = Color_Fun.Int_To_Color(uColor);
                        // Rewriting the boxes normalizes them, so "007" becomes "7", and it also
                        // refreshes the hex box.
                        FillColorHexToTextBox(SelColor);
                        SolidColorBrush sBrush = new SolidColorBrush(SelColor);
                        Colo_Prv.Fill = sBrush;
                        System.Drawing.Color mSwcolor = System.Drawing.Color.FromArgb(SelColor.A, SelColor.R, SelColor.G, SelColor.B);
                        Point _pt = Color_wheel_Obj.Get_Color_Point(new WPF_Color_wheel.HSLColor(mSwcolor), Color_Wheel_image.Width, Color_Wheel_image.Height);
                        Set_Sel_Ellipse_Pos(_pt, Visibility.Visible);
                        RaiseUserEvent(Color_Fun.Color_To_Int(SelColor));
                    }
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }

        #endregion // Text Input
    }
}
