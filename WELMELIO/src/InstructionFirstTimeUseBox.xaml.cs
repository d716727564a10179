/*
 * Shows a single-step prompt that invites the user to start the tutorial, using a hosted message
 * box (UcInstructionMessageBox) positioned with Canvas.Left/Top. On load it localizes the button
 * label, fixes the message box's step limit at 1, and places the box at (1550, 20) with a
 * right-aligned up arrow. A later ValueChanged notification back to step 1 re-applies that layout,
 * and any other step is ignored. Text comes from TryFindLanguageText, which creates a Lang reader
 * from the system language the first time one is needed, and the inner close click is re-raised as
 * this control's bubbling CloseButtonClick event.
 */
using GCC_Main_COMM_Fun;
using System.Windows;
using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// InstructionFirstTimeUseBox.xaml 的互動邏輯
    /// </summary>
    public partial class InstructionFirstTimeUseBox : UserControl
    {
        /// <summary>
        /// 宣告「關閉按鈕點擊」事件引數
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent =
            EventManager.RegisterRoutedEvent("CloseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InstructionFirstTimeUseBox));

        /// <summary>
        /// Reader shared by all lookups; null until a host assigns LanguageReader or the first
        /// lookup creates one, after which it is reused.
        /// </summary>
        private Lang m_languageReader;
        private Nav_Class m_navigationStatus;

        /// <summary>
        /// 關閉按鈕被點擊
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            // Handlers live in the routed-event store under CloseButtonClickEvent, which is what
            // RaiseEvent reaches.
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }

        /// <summary>
        /// 取得或設定語系處理器
        /// </summary>
        public Lang LanguageReader
        {
            // Assigning a reader before load skips the lazy system-language setup in
            // TryFindLanguageText.
            set { m_languageReader = value; }
            get { return m_languageReader; }
        }

        /// <summary>
        /// 取得及設定導航狀態
        /// </summary>
        public Nav_Class NavigationStatus
        {
            get { return m_navigationStatus; }
            set { m_navigationStatus = value; }
        }

        public InstructionFirstTimeUseBox()
        {
            // InitializeComponent must come first so UcInstructionMessageBox exists before the
            // Loaded handler uses it.
            InitializeComponent();
            m_languageReader = null;
            m_navigationStatus = null;

            // Setup waits for Loaded so a host can assign properties after construction; WPF
            // raises Loaded again whenever the control re-enters a loaded tree, which re-applies
            // the layout.
            Loaded += InstructionFirstTimeUseBox_Loaded;
        }

        /// <summary>
        /// 觸發關閉按鈕被按下事件
        /// </summary>
        protected void RaiseOnCloseButtonClick()
        {
            // The args name CloseButtonClickEvent, and the Bubble strategy carries the event from
            // this control up through its ancestors.
            RoutedEventArgs eventArgs = new RoutedEventArgs(CloseButtonClickEvent);
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// 當使用者控制項載入完成時，變更訊息框的Maximize屬性值
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void InstructionFirstTimeUseBox_Loaded(object sender, RoutedEventArgs e)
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
        }

        /// <summary>
        /// 將訊息框的Maximize屬性值調整至對應的說明等級
        /// </summary>
        /// <param name="navigationStatus">導航狀態</param>
        private void ChangeMaximizeValue2MessageBox(Nav_Class navigationStatus)
        {
            // The prompt has one step, so the limit is always 1, whatever page the navigation
            // status describes.
            int newMaximizeValue = 1;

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
            // Only the up arrow is shown, so only its margin is applied; the left arrow's margin
            // here has no effect.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Collapsed;
            // This arrow's margin is on the right side (0, 0, 40, 0), unlike the device and home
            // page boxes, which indent their up arrow from the left by 40.
            Thickness arrowUpTailMargin = new Thickness(0, 0, 40, 0);
            Visibility arrowUpTailVisibility = Visibility.Visible;
            // Right alignment anchors the up arrow to the box's right edge, which the right-side
            // margin then offsets.
            HorizontalAlignment arrowUpHorizontalAlignment = HorizontalAlignment.Right;
            string title = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;
            // (1550, 20) is written on every call, so returning to step 1 puts the box back at
            // that spot even if it was moved.
            double left = 1550.0;
            double top = 20.0;

            ChangePosition2MessageBox(left, top);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowUpHorizontalAlignment, arrowLeftTailVisibility, arrowLeftTailMargin);

            // Title and subtitle carry the whole message; text stays string.Empty, so the body
            // line is blank.
            title = TryFindLanguageText("FirstTimeHere");
            if (title == null)
                title = "First time here?";

            subTitle = TryFindLanguageText("PressStartTutorial");
            if (subTitle == null)
                subTitle = "Press to start the tutorial";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 調整訊息框之位置
        /// </summary>
        /// <param name="newLeft">新的座標值</param>
        /// <param name="newTop">新的座標值</param>
        private void ChangePosition2MessageBox(double newLeft, double newTop)
        {
            // Attached Canvas properties, effective only while the box's parent is a Canvas.
            Canvas.SetLeft(UcInstructionMessageBox, newLeft);
            Canvas.SetTop(UcInstructionMessageBox, newTop);
        }

        /// <summary>
        /// 將訊息框的箭頭調整至指定狀態
        /// </summary>
        /// <param name="arrowUpVisibility">上箭頭是否顯示</param>
        /// <param name="arrowUpMargin">上箭頭外框值</param>
        /// <param name="arrowUpHorizontalAlignment">上箭頭橫向位置</param>
        /// <param name="arrowLeftVisibility">左箭頭是否顯示</param>
        /// <param name="arrowLeftMargin">左箭頭外框值</param>
        private void ChangeTailPosition2MessageBox(
            Visibility arrowUpVisibility, Thickness arrowUpMargin, HorizontalAlignment arrowUpHorizontalAlignment,
            Visibility arrowLeftVisibility, Thickness arrowLeftMargin)
        {
            // This version also takes the up arrow's horizontal alignment and applies it even when
            // that arrow is hidden, while margins are still applied only to visible arrows.
            if (UcInstructionMessageBox.ArrowUpTailVisibility != arrowUpVisibility)
            {
                UcInstructionMessageBox.ArrowUpTailVisibility = arrowUpVisibility;
            }

            if ((arrowUpVisibility == Visibility.Visible) && (UcInstructionMessageBox.ArrowUpTailMargin != arrowUpMargin))
            {
                UcInstructionMessageBox.ArrowUpTailMargin = arrowUpMargin;
            }

            if (UcInstructionMessageBox.ArrowUpTailHorizontalAlignment != arrowUpHorizontalAlignment)
            {
                UcInstructionMessageBox.ArrowUpTailHorizontalAlignment = arrowUpHorizontalAlignment;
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
            // All three strings are replaced together, including the empty body text.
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
        }

        /// <summary>
        /// 調整訊息框右下角按鈕之內容
        /// </summary>
        private void ChangeButtonContent()
        {
            string text = string.Empty;

            text = TryFindLanguageText("Skip");
            UcInstructionMessageBox.FinishButtonContent = text;
        }

        /// <summary>
        /// 當訊息框的關閉按鈕被點擊時，觸發自訂之事件
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void UcInstructionMessageBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            // Re-raises the inner close click as this control's CloseButtonClick so a host need
            // not subscribe to the message box itself.
            RaiseOnCloseButtonClick();
        }

        /// <summary>
        /// 當訊息框的說明等級改變時，觸發調整訊息框內容、位置及高亮區域位置
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void UcInstructionMessageBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // Only a change to step 1 re-applies the layout; any other e.NewValue is ignored.
            if (sender is InstructionMessageBox)
            {
                if (e.NewValue == 1)
                {
                    ShowFunctionBar2MessageBox();
                    ShowHighlightBorder(e.NewValue);
                }

            }
        }

        /// <summary>
        /// 搜尋指定之在地化語系字串
        /// </summary>
        /// <param name="resourceKey">帶搜尋的關鍵字</param>
        /// <returns>在地化語系字串</returns>
        private string TryFindLanguageText(string resourceKey)
        {
            // An empty or null key returns string.Empty rather than null.
            string result = string.Empty;
            string currentLanguage = string.Empty;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            // The first lookup without an assigned reader builds one from the system language and
            // the "GCC" resource set and keeps it for later calls.
            if (m_languageReader == null)
            {
                currentLanguage = Tool_Fun.Get_System_Lang();
                m_languageReader = new Lang();
                m_languageReader.Set_Lang_File_Resource(currentLanguage, "GCC");
            }

            // The Get_Lang result is returned as is; ShowFunctionBar2MessageBox treats null as
            // missing and uses English text.
            result = m_languageReader.Get_Lang(resourceKey);

            return result;
        }
    }
}
