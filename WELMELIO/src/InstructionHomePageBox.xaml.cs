/*
 * Runs a three-step tutorial overlay for the home page, moving a hosted message box
 * (UcInstructionMessageBox) with Canvas.Left/Top and showing one of three fixed highlight borders
 * per step. On load the Skip and Finish labels are localized and step 1 is shown with its
 * highlight. After that, ValueChanged notifications from the message box pick the layout for steps
 * 1 to 3, each pairing a Show…2MessageBox method with ShowHighlightBorder of the same index. There
 * is no navigation status here and no step limit is set. Strings come through TryFindLanguageText
 * with English fallbacks, and the inner close click is re-raised as the bubbling CloseButtonClick
 * event.
 */
using GCC_Main_COMM_Fun;
using System.Windows;
using System.Windows.Controls;

namespace WELMELIO
{
    /// <summary>
    /// InstructionHomePageBox.xaml 的互動邏輯
    /// </summary>
    public partial class InstructionHomePageBox : UserControl
    {
        /// <summary>
        /// 宣告「關閉按鈕點擊」事件引數
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent =
            EventManager.RegisterRoutedEvent("CloseButtonClick", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InstructionHomePageBox));

        /// <summary>
        /// Reader shared by all lookups; null until a host assigns LanguageReader or the first
        /// lookup creates one, which is then reused.
        /// </summary>
        private Lang m_languageReader;

        /// <summary>
        /// 關閉按鈕被點擊
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            // Handlers go into the routed-event store under CloseButtonClickEvent, so RaiseEvent
            // reaches them and ancestors can listen too.
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }
        }

        /// <summary>
        /// 取得或設定語系處理器
        /// </summary>
        public Lang LanguageReader
        {
            // A reader assigned before load replaces the lazy system-language setup in
            // TryFindLanguageText.
            set { m_languageReader = value; }
            get { return m_languageReader; }
        }

        public InstructionHomePageBox()
        {
            // InitializeComponent must run first so the message box and the three highlight
            // borders exist when Loaded fires.
            InitializeComponent();
            m_languageReader = null;

            // Setup waits for Loaded so a host can set LanguageReader after construction;
            // re-adding the control to a loaded tree raises Loaded again and resets the overlay to
            // step 1.
            Loaded += InstructionHomePageBox_Loaded;
        }

        /// <summary>
        /// 觸發關閉按鈕被按下事件
        /// </summary>
        protected void RaiseOnCloseButtonClick()
        {
            // The Bubble strategy carries this event from the control up through its ancestors.
            RoutedEventArgs eventArgs = new RoutedEventArgs(CloseButtonClickEvent);
            RaiseEvent(eventArgs);
        }

        /// <summary>
        /// 當使用者控制項載入完成時，變更訊息框的Maximize屬性值
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void InstructionHomePageBox_Loaded(object sender, RoutedEventArgs e)
        {
            /*
            * 將訊息寡質轉換成所需的語言版本
            */
            ChangeButtonContent();

            /*
             * 將訊息框的箭頭之位置調整至對應的說明等級
             */
            ShowNavigationBar2MessageBox();
            // Index 1 shows only HighlightUserControlBorder, matching the step 1 box just laid
            // out.
            ShowHighlightBorder(1);
        }

        /// <summary>
        /// 將訊息框顯示進導覽工具列位置
        /// </summary>
        private void ShowNavigationBar2MessageBox()
        {
            // The left arrow is visible here, so only its (0, 40, 0, 0) margin is applied; the up
            // arrow's margin is left untouched.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Visible;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Collapsed;
            string title = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;

            // Steps 1 and 2 share the spot (115, 80) with the left-pointing arrow.
            ChangePosition2MessageBox(115, 80);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            // Step 1 reads its whole title from the single Tutorial key rather than joining two
            // lookups, so only a missing key yields the combined "Tutorial - Navigation".
            title = TryFindLanguageText("Tutorial");
            if (title == null)
                title = "Tutorial - Navigation";

            // The subtitle comes from the Navigation key and falls back to "Home Page".
            subTitle = TryFindLanguageText("Navigation");
            if (subTitle == null)
                subTitle = "Home Page";

            // Body text for step 1 under its own key.
            text = TryFindLanguageText("NavigationDescription");
            if (text == null)
                text = "The device will be listed here after you have installed the relative function pack.";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 將訊息框顯示於首頁按鈕位置
        /// </summary>
        private void ShowHomePageButton2MessageBox()
        {
            // Same spot and left arrow as step 1, so the box holds still between steps 1 and 2;
            // keep the two layouts in step if either changes.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Visible;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Collapsed;
            string title = string.Empty;
            string tutorialText = string.Empty;
            string navigationText = string.Empty;
            string subTitle = string.Empty;
            string text = string.Empty;

            ChangePosition2MessageBox(115, 80);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            // Steps 2 and 3 build their title from two lookups; with neither found this gives
            // "Tutorial - Navigation".
            tutorialText = TryFindLanguageText("Tutorial");
            if (tutorialText == null)
                tutorialText = "Tutorial";

            navigationText = TryFindLanguageText("Navigation");
            if (navigationText == null)
                navigationText = "Navigation";

            // Step 2's subtitle and text come from the HomePage keys.
            title = string.Format("{0} - {1}", tutorialText, navigationText);
            subTitle = TryFindLanguageText("HomePage");
            if (subTitle == null)
                subTitle = "Home Page";

            text = TryFindLanguageText("HomePageDescription");
            if (text == null)
                text = "The device will be listed here after you have installed the relative function pack.";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 將訊息框顯示於產品清單按鈕位置
        /// </summary>
        private void ShowProductbutton2MessageBox()
        {
            // Step 3 swaps arrows: the up arrow shows with margin (40, 0, 0, 0), and the left
            // arrow is collapsed with its margin left as step 2 set it.
            Thickness arrowLeftTailMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftTailVisibility = Visibility.Collapsed;
            Thickness arrowUpTailMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpTailVisibility = Visibility.Visible;

            // Step 3 moves the box down to (201, 671) and switches to the upward arrow.
            ChangePosition2MessageBox(201, 671);
            ChangeTailPosition2MessageBox(
                arrowUpTailVisibility, arrowUpTailMargin,
                arrowLeftTailVisibility, arrowLeftTailMargin);

            // Locals are declared at first use here, but the lookups and fallbacks work the same
            // way as in steps 1 and 2.
            string tutorialText = TryFindLanguageText("Tutorial");
            if (tutorialText == null)
                tutorialText = "Tutorial";

            string navigationText = TryFindLanguageText("HomePage");
            if (navigationText == null)
                navigationText = "Home Page";

            // The second half of this title is the Home Page text, so with no translations it
            // reads "Tutorial - Home Page".
            string title = string.Format("{0} - {1}", tutorialText, navigationText);

            string subTitle = TryFindLanguageText("ProductList");
            if (subTitle == null)
                subTitle = "Produc tList";

            // Body text for the product list step, with an English sentence as fallback.
            string text = TryFindLanguageText("ProductListDescription");
            if (text == null)
                text = "The buttons listed below the products can help you direct jump to the dedicated function page of each product.";

            ChangeText2MessageBox(title, subTitle, text);
        }

        /// <summary>
        /// 調整訊息框之位置
        /// </summary>
        /// <param name="newLeft">新的座標值</param>
        /// <param name="newTop">新的座標值</param>
        private void ChangePosition2MessageBox(double newLeft, double newTop)
        {
            // Attached Canvas properties; they place the box only while its parent panel is a
            // Canvas.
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
            // Both visibilities are written on every call, so one call can swap arrows, while
            // margins are applied only to arrows being made visible.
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
            // All three strings are replaced on every step, so nothing from the previous step
            // remains.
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
            /*
             * 根據說明等級調整高亮物件
             */
            HighlightUserControlBorder.Visibility = newIndex == 1 ? Visibility.Visible : Visibility.Collapsed;
            // Each border is tied to one index and written on every call, so exactly one is
            // visible for steps 1 to 3, all three are hidden for any other index, and the previous
            // step's border is always cleared.
            HighlightButtonBorder.Visibility = newIndex == 2 ? Visibility.Visible : Visibility.Collapsed;
            HighlighProductListBorder.Visibility = newIndex == 3 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 調整訊息框右下角按鈕之內容
        /// </summary>
        private void ChangeButtonContent()
        {
            // Both labels are looked up on each load with English fallbacks, so neither button
            // gets a null label.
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
            // Re-raises the inner message box's close click as this control's CloseButtonClick, so
            // a host listens here rather than on UcInstructionMessageBox.
            RaiseOnCloseButtonClick();
        }

        /// <summary>
        /// 當訊息框的說明等級改變時，觸發調整訊息框內容、位置及高亮區域位置
        /// </summary>
        /// <param name="sender">引發事件物件</param>
        /// <param name="e">事件引數</param>
        private void UcInstructionMessageBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // The type check limits the handler to notifications from an InstructionMessageBox;
            // e.NewValue is the new step number.
            if (sender is InstructionMessageBox)
            {
                // Each step repositions and relabels the box before switching the highlight to the
                // same index; values outside 1 to 3 change nothing.
                switch (e.NewValue)
                {
                    case 1:
                        ShowNavigationBar2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    case 2:
                        ShowHomePageButton2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    case 3:
                        ShowProductbutton2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                        break;

                    default:
                        break;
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
            // An empty or null key returns string.Empty, not null, so a caller's fallback would
            // not apply; all callers here pass non-empty literals.
            string result = string.Empty;
            string currentLanguage = string.Empty;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            if (string.IsNullOrEmpty(resourceKey))
                return result;

            // The first lookup without an assigned reader reads the system language, loads the
            // "GCC" resource set and stores the reader for later lookups and for the
            // LanguageReader getter.
            if (m_languageReader == null)
            {
                currentLanguage = Tool_Fun.Get_System_Lang();
                m_languageReader = new Lang();
                m_languageReader.Set_Lang_File_Resource(currentLanguage, "GCC");
            }

            // Get_Lang's result is returned unchanged; callers treat null as a missing key and use
            // their English text.
            result = m_languageReader.Get_Lang(resourceKey);

            return result;
        }
    }
}
