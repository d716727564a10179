/*
 * Drives a three-step tutorial overlay for the device page by moving a hosted message box
 * (UcInstructionMessageBox) and a highlight border with Canvas.Left/Top, choosing which tail arrow
 * shows, and filling in localized text. On load the control labels the Skip and Finish buttons,
 * sets the message box's highest step from NavigationStatus, then lays out step 1 and its
 * highlight. After that, ValueChanged notifications from the message box drive the layout: each
 * step number selects one Show…2MessageBox method plus the matching highlight rectangle. All
 * strings go through TryFindLanguageText, which creates a Lang reader lazily, and every lookup has
 * an English fallback. The message box's close click is re-raised as this control's bubbling
 * CloseButtonClick event.
 */
using GCC_Main_COMM_Fun;
using System.Windows;
using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// InstructionDevicePageBox.xaml 的互動邏輯
    /// </summary>
    public partial class InstructionDevicePageBox : UserControl
    {
        /// <summary>
        /// 宣告「關閉按鈕點擊」事件引數
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent =
            EventManager.RegisterRoutedEvent("CloseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InstructionDevicePageBox));

        /// <summary>
        /// Localization reader shared by every text lookup. It is null until a host assigns
        /// LanguageReader or the first TryFindLanguageText call creates one from the system
        /// language, and that instance is then reused.
        /// </summary>
        private Lang m_languageReader;
        /// <summary>
        /// Navigation state supplied by the host and read only in the Loaded handler to pick the
        /// step limit, so it must be assigned before the control loads, since Current_Page_Nav is
        /// read from it there.
        /// </summary>
        private Nav_Class m_navigationStatus;

        /// <summary>
        /// 關閉按鈕被點擊
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            // Handlers are stored in the element's routed-event store under CloseButtonClickEvent
            // rather than in a delegate field, which is what lets RaiseEvent reach them.
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }

        /// <summary>
        /// 取得或設定語系處理器
        /// </summary>
        public Lang LanguageReader
        {
            // Assigning a reader before the first lookup skips the lazy system-language setup in
            // TryFindLanguageText; assigning null makes the next lookup build a new reader.
            set { m_languageReader = value; }
            get { return m_languageReader; }
        }

        /// <summary>
        /// 取得及設定導航狀態
        /// </summary>
        public Nav_Class NavigationStatus
        {
            // Setting this triggers no layout change; only the next Loaded reads it.
            get { return m_navigationStatus; }
            set { m_navigationStatus = value; }
        }

        public InstructionDevicePageBox()
        {
            // InitializeComponent has to run before anything touches the named elements
            // UcInstructionMessageBox and HighlightUserControlBorder.
            InitializeComponent();
            m_languageReader = null;
            m_navigationStatus = null;

            // Setup waits for Loaded so a host can set LanguageReader and NavigationStatus after
            // construction; WPF raises Loaded each time the control enters a loaded tree, so
            // re-adding it re-applies the step 1 layout.
            Loaded += InstructionDevicePageBox_Loaded;
        }

        /// <summary>
        /// 觸發關閉按鈕被按下事件
        /// </summary>
        protected void RaiseOnCloseButtonClick()
        {
            // The args name CloseButtonClickEvent as their routed event, and with the Bubble
            // strategy the event travels from this control up through its ancestors, so any of
            // them can handle it.
            RoutedEventArgs eventArgs = new RoutedEventArgs(CloseButtonClickEvent);
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// 當使用者控制項載入完成時，變更訊息框的Maximize屬性值
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void InstructionDevicePageBox_Loaded(object sender, RoutedEventArgs e)
        {
            /*
            * 將訊息寡質轉換成所需的語言版本
            */
            ChangeButtonContent();

            /*
            * 將訊息框的Maximize屬性值調整至對應的說明等級
            */
            ChangeMaximizeValue2MessageBox(NavigationStatus);

            /*
             * 將訊息框的箭頭之位置調整至對應的說明等級
             */
            ShowFunctionBar2MessageBox();
            // Highlight index 1 matches the function bar step laid out just above, so the box and
            // the highlighted area agree from the first frame.
            ShowHighlightBorder(1);
        }

        /// <summary>
        /// 將訊息框的Maximize屬性值調整至對應的說明等級
        /// </summary>
        /// <param name="navigationStatus">導航狀態</param>
        private void ChangeMaximizeValue2MessageBox(Nav_Class navigationStatus)
        {
            // The highest step depends on the current page: Cap_Page_2 gets 2, while Cap_Page and
            // every other page get 3. ValueChanged maps step 3 to the product panel layout.
            int newMaximizeValue = 0;

            switch (navigationStatus.Current_Page_Nav)
            {
                case Nav_Class.Page_Nav_enum.Cap_Page:
                    newMaximizeValue = 3;
                    break;

                case Nav_Class.Page_Nav_enum.Cap_Page_2:
                    newMaximizeValue = 2;
                    break;

                default:
                    newMaximizeValue = 3;
                    break;
            }

            // Written only when it differs, so repeated loads on the same page leave the message
            // box's current limit as it is.
            if (UcInstructionMessageBox.MaximizeValue != newMaximizeValue)
            {
                UcInstructionMessageBox.MaximizeValue = newMaximizeValue;
            }
        }

        /// <summary>
        /// 將訊息框顯示進導覽工具列位置
        /// </summary>
        private void ShowFunctionBar2MessageBox()
        {
            // Both arrows get a margin, but ChangeTailPosition2MessageBox applies a margin only to
            // the arrow it makes visible, so here only the up arrow's (40, 0, 0, 0) takes effect.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Collapsed;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Visible;
            string title = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;

            // Steps 1 and 2 share the spot (125, 105) with the upward arrow, and only their
            // description text differs.
            ChangePosition2MessageBox(125, 105);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            // The title is the same on every step, "Tutorial - Device Page" when no translation is
            // found; only the subtitle and body text change per step.
            title = TryFindTitle();
            subTitle = TryFindLanguageText("FunctionMenu");
            if (subTitle == null)
                subTitle = "Function Menu";

            // Body text for step 1; step 2 shows the FunctionMenuDescription2 text under the same
            // subtitle.
            text = TryFindLanguageText("FunctionMenuDescription");
            if (text == null)
                text = "All installed functions will be listed here. You can use mouse wheel or press the buttons to scroll the menu bar.";

            // Title, subtitle and text are replaced together, so no string from a previous step
            // survives the switch.
            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 將訊息框顯示於功能選單位置
        /// </summary>
        private void ShowFunctionButton2MessageBox()
        {
            // Position and arrow repeat step 1 exactly, so the box stays still between steps 1 and
            // 2; a change to one method's layout has to be copied to the other to keep that.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Collapsed;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Visible;
            string title = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;

            ChangePosition2MessageBox(125, 105);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            title = TryFindTitle();
            subTitle = TryFindLanguageText("FunctionMenu");
            if (subTitle == null)
                subTitle = "Function Menu";

            // This body text key is the only lookup that differs from step 1.
            text = TryFindLanguageText("FunctionMenuDescription2");
            if (text == null)
                text = "Chose the function you want.";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 將訊息框顯示於產品清單位置
        /// </summary>
        private void ShowProductPanel2MessageBox()
        {
            // Here the left arrow is visible and gets the (0, 40, 0, 0) margin, while the hidden
            // up arrow keeps whatever margin it last had.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Visible;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Collapsed;
            string title = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;
            // Step 3 moves the box down to (320, 360) and switches to the left-pointing arrow.
            double left = 320.0;
            double top = 360.0;

            ChangePosition2MessageBox(left, top);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            title = TryFindTitle();
            // The subtitle switches from the function menu to the product list key and falls back
            // to "Product List".
            subTitle = TryFindLanguageText("ProductList");
            if (subTitle == null)
                subTitle = "Product List";

            text = TryFindLanguageText("ProductListDescription2");
            if (text == null)
                text = "Select the produt to adjust.";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 調整訊息框之位置
        /// </summary>
        /// <param name="newLeft">新的座標值</param>
        /// <param name="newTop">新的座標值</param>
        private void ChangePosition2MessageBox(double newLeft, double newTop)
        {
            // Canvas.Left and Canvas.Top are attached properties, so they place the box only when
            // its parent panel is a Canvas; the values are device-independent units.
            Canvas.SetLeft(UcInstructionMessageBox, newLeft);
            Canvas.SetTop(UcInstructionMessageBox, newTop);
        }

        /// <summary>
        /// 將訊息框的箭頭調整至指定狀態
        /// </summary>
        /// <param name="arrowUpVisibility">上箭頭是否顯示</param>
        /// <param name="arrowUpMargin">上箭頭外框值</param>
        /// <param name="arrowLeftVisibility">左箭頭是否顯示</param>
        /// <param name="arrowLeftMargin">左箭頭外框值</param>
        private void ChangeTailPosition2MessageBox(
            Visibility arrowUpVisibility, Thickness arrowUpMargin,
            Visibility arrowLeftVisibility, Thickness arrowLeftMargin)
        {
            // Visibility is applied to both arrows on every call, so one call can swap the up
            // arrow for the left one. Example: going from step 2 to step 3 collapses the up arrow,
            // shows the left arrow and sets its margin to (0, 40, 0, 0), leaving the up arrow's
            // margin at (40, 0, 0, 0).
            if (UcInstructionMessageBox.ArrowUpTailVisibility != arrowUpVisibility)
            {
                UcInstructionMessageBox.ArrowUpTailVisibility = arrowUpVisibility;
            }

            if ((arrowUpVisibility == Visibility.Visible) && (UcInstructionMessageBox.ArrowUpTailMargin != arrowUpMargin))
            {
                UcInstructionMessageBox.ArrowUpTailMargin = arrowUpMargin;
            }

            if (UcInstructionMessageBox.ArrowLeftTailVisibility != arrowLeftVisibility)
            {
                UcInstructionMessageBox.ArrowLeftTailVisibility = arrowLeftVisibility;
            }

            if ((arrowLeftVisibility == Visibility.Visible) && (UcInstructionMessageBox.ArrowLeftTailMargin != arrowLeftMargin))
            {
                UcInstructionMessageBox.ArrowLeftTailMargin = arrowLeftMargin;
            }
        }

        /// <summary>
        /// 將訊息框的標題、副標題及內文置換為新的值
        /// </summary>
        /// <param name="newTitle">新的標題內容</param>
        /// <param name="newSubTitle">新的副標題內容</param>
        /// <param name="newText">新的內文內容</param>
        private void ChangeText2MessageBox(string newTitle, string newSubTitle, string newText)
        {
            // Unlike the arrow properties, the strings are assigned without comparing, so every
            // step rewrites all three.
            UcInstructionMessageBox.Title = newTitle;
            UcInstructionMessageBox.SubTitle = newSubTitle;
            UcInstructionMessageBox.Text = newText;
        }

        /// <summary>
        /// 調整高亮物件的位置
        /// </summary>
        /// <param name="newIndex">newIndex</param>
        private void ShowHighlightBorder(int newIndex)
        {
            Visibility newVisibility;
            double newWidth = 0;
            double newHeight = 0;
            double newLeft = 0;
            double newTop = 0;

            /*
             * 根據說明等級調整高亮物件
             */
            switch (newIndex)
            {
                // Step 1 highlights a 2700 by 100 strip at (100, 0); step 2 narrows it to 570 wide
                // at the same spot.
                case 1:
                    newVisibility = Visibility.Visible;
                    newWidth = 2700.0;
                    newHeight = 100.0;
                    newLeft = 100.0;
                    newTop = 0;
                    break;

                case 2:
                    newVisibility = Visibility.Visible;
                    newWidth = 570.0;
                    newHeight = 100.0;
                    newLeft = 100.0;
                    newTop = 0;
                    break;

                // Step 3 moves to a 200 by 100 area at (1300, 100), starting right where the
                // 100-tall top strip of steps 1 and 2 ends.
                case 3:
                    newVisibility = Visibility.Visible;
                    newWidth = 200;
                    newHeight = 100;
                    newLeft = 1300;
                    newTop = 100;
                    break;

                // Any other index hides the border without touching its size or position.
                default:
                    newVisibility = Visibility.Collapsed;
                    break;
            }

            // Geometry is written only for a visible border, so hiding it never moves or resizes
            // it.
            if (newVisibility == Visibility.Visible)
            {
                Canvas.SetLeft(HighlightUserControlBorder, newLeft);
                Canvas.SetTop(HighlightUserControlBorder, newTop);
                HighlightUserControlBorder.Width = newWidth;
                HighlightUserControlBorder.Height = newHeight;
            }

            /*
             * 檢查原本體件狀態是否與新值不同，若有則調整之
             */
            if (HighlightUserControlBorder.Visibility != newVisibility)
            {
                HighlightUserControlBorder.Visibility = newVisibility;
            }
        }

        /// <summary>
        /// 調整訊息框右下角按鈕之內容
        /// </summary>
        private void ChangeButtonContent()
        {
            // Both labels are looked up on each load, and a missing key falls back to the English
            // word, so neither button is left with a null label.
            string text = string.Empty;

            text = TryFindLanguageText("Skip");
            if (text == null)
                text = "Skip";
            UcInstructionMessageBox.SkipButtonContent = text;

            text = TryFindLanguageText("Finish");
            if (text == null)
                text = "Finish";
            UcInstructionMessageBox.FinishButtonContent = text;
        }

        /// <summary>
        /// 當訊息框的關閉按鈕被點擊時，觸發自訂之事件
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void UcInstructionMessageBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Re-raises the inner message box's close click as this control's own
            // CloseButtonClick, so a host subscribes here and never reaches into
            // UcInstructionMessageBox.
            RaiseOnCloseButtonClick();
        }

        /// <summary>
        /// 當訊息框的說明等級改變時，觸發調整訊息框內容、位置及高亮區域位置
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void UcInstructionMessageBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // The type check restricts the handler to notifications from an InstructionMessageBox;
            // e.NewValue is the step number being moved to.
            if (sender is InstructionMessageBox)
            {
                // Each step first repositions and relabels the box, then moves the highlight to
                // the same index; values outside 1 to 3 change nothing.
                switch (e.NewValue)
                {
                    case 1:
                        ShowFunctionBar2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    case 2:
                        ShowFunctionButton2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    case 3:
                        ShowProductPanel2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// 組合訊息框的標題字串
        /// </summary>
        /// <returns>標題字串</returns>
        private string TryFindTitle()
        {
            // Joins two lookups with " - "; with neither key found the result is "Tutorial -
            // Device Page", and each half falls back on its own.
            string aTutorialText = string.Empty;
            string aDevicePageText = string.Empty;
            string result = string.Empty;

            aTutorialText = TryFindLanguageText("Tutorial");
            if (aTutorialText == null)
                aTutorialText = "Tutorial";

            aDevicePageText = TryFindLanguageText("DevicePage");
            if (aDevicePageText == null)
                aDevicePageText = "Device Page";

            result = string.Format("{0} - {1}", aTutorialText, aDevicePageText);

            return result;
        }

        /// <summary>
        /// 搜尋指定之在地化語系字串
        /// </summary>
        /// <param name="resourceKey">帶搜尋的關鍵字</param>
        /// <returns>在地化語系字串</returns>
        private string TryFindLanguageText(string resourceKey)
        {
            // An empty or null resourceKey returns string.Empty, not null, so a caller's null
            // fallback would not apply; every caller in this class passes a non-empty literal.
            string result = string.Empty;
            string currentLanguage = string.Empty;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            // The first lookup without an assigned LanguageReader reads the system language and
            // loads the "GCC" resource set, then stores the reader so later lookups and the
            // LanguageReader getter reuse it.
            if (m_languageReader == null)
            {
                currentLanguage = Tool_Fun.Get_System_Lang();
                m_languageReader = new Lang();
                m_languageReader.Set_Lang_File_Resource(currentLanguage, "GCC");
            }

            // Get_Lang's result is passed through unchanged; callers treat null as a missing key
            // and substitute English text.
            result = m_languageReader.Get_Lang(resourceKey);

            return result;
        }
    }
}
