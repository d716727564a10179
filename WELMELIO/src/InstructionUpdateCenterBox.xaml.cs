/*
 * Hosts an InstructionMessageBox as a guided tour of an update screen. On load it picks the number
 * of steps from the current page, localizes the button captions, and shows step 1 with a highlight
 * rectangle. When the inner box reports a new step through ValueChanged, the matching Show method
 * moves the box on its canvas, chooses which tail is shown and fills the title, subtitle and text,
 * and ShowHighlightBorder moves the highlight. Text comes from a Lang reader, created from the
 * system language on first use when none was assigned, with English fallbacks for missing keys. A
 * close from the inner box is raised again as this control's own CloseButtonClick.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GCC_Main_COMM_Fun;

namespace WELMELIO
{
    /// <summary>
    /// Interaction logic for InstructionUpdateCenterBox.xaml
    /// </summary>
    public partial class InstructionUpdateCenterBox : UserControl
    {
        /// <summary>
        /// A bubbling event that tells a host the tour was skipped or finished.
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent = EventManager.RegisterRoutedEvent("CloseButtonClick",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InstructionUpdateCenterBox));

        public event RoutedEventHandler CloseButtonClick
        {
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }

        }

        /// <summary>
        /// Source of localized strings. It is null until assigned through LanguageReader or created
        /// lazily by TryFindLanguageText.
        /// </summary>
        private Lang m_languageReader;
        /// <summary>
        /// Identifies the active page. It is read on load and on each step change without a null
        /// check, so it must be assigned before the control loads.
        /// </summary>
        private Nav_Class m_navigationStatus;

        /// <summary>
        /// Assigning a reader before the first lookup skips the system-language setup in
        /// TryFindLanguageText.
        /// </summary>
        public Lang LanguageReader
        {
            get
            {
                return m_languageReader;
            }
            set
            {
                m_languageReader = value;
            }
        }

        public Nav_Class NavigationStatus
        {
            get
            {
                return m_navigationStatus;
            }
            set
            {
                m_navigationStatus = value;
            }
        }

        protected void RaiseOnCloseButtonClick()
        {
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(routedEvent: CloseButtonClickEvent);
            RaiseEvent(routedEventArgs);
        }

        public InstructionUpdateCenterBox()
        {
            InitializeComponent();
            m_languageReader = null;
            m_navigationStatus = null;
            // Setup waits for Loaded, so properties assigned after construction, such as
            // NavigationStatus, are already in place when it runs.
            Loaded += InstructionUpdateCenterBox_Loaded;
        }

        private void InstructionUpdateCenterBox_Loaded(object sender, RoutedEventArgs e)
        {
            // ValueChanged does not fire for the initial Value of 1, so step 1's text and
            // highlight are set directly here. MaximizeValue is set first so the counter reads
            // "1/2" or "1/3" as the page needs.
            ChangeButtonContent();
            ChangeMaximizeValue2MessageBox(NavigationStatus);
            ShowVersionInfo2MessageBox();
            ShowHighlightBorder(1);
        }

        private void ChangeMaximizeValue2MessageBox(Nav_Class navigationStatus)
        {
            int pageAmount = 0;

            Nav_Class.Page_Nav_enum currentPage = navigationStatus.Current_Page_Nav;

            // Update_Page and Update_Page_2 get two-step tours and any other page gets three. On
            // Update_Page, for example, the counter reads "1/2" and step 2 shows Finish.
            switch (currentPage)
            {
                default:
                    pageAmount = 3;
                    break;
                case Nav_Class.Page_Nav_enum.Update_Page:
                    pageAmount = 2;
                    break;
                case Nav_Class.Page_Nav_enum.Update_Page_2:
                    pageAmount = 2;
                    break;
            }

            // Writing MaximizeValue makes the inner box redraw its counter and buttons for its
            // current step.
            if (UcInstructionMessageBox.MaximizeValue != pageAmount)
            {
                UcInstructionMessageBox.MaximizeValue = pageAmount;
            }
        }

        private void ShowVersionInfo2MessageBox()
        {
            Thickness arrowLeftMargin = new Thickness(0, 40, 0, 0);
            var arrowLeftVisibility = Visibility.Visible;

            Thickness arrowUpMargin = new Thickness(40, 0, 0, 0);
            var arrowUpVisibility = Visibility.Collapsed;

            string newTitle = string.Empty;
            string newSubTitle = string.Empty;
            string newText = string.Empty;

            // Canvas coordinates for the box. This step and the check-button step share the left
            // edge 1665 and differ only in their top.
            double newLeft = Double.Parse("1665");
            double newTop = Double.Parse("304");

            ChangePosition2MessageBox(newLeft, newTop);
            ChangeTailPosition2MessageBox(arrowUpVisibility, arrowUpMargin, arrowLeftVisibility, arrowLeftMargin);

            newTitle = TryFindTitle();

            newSubTitle = TryFindLanguageText("VersionInformation");

            // A null lookup is treated as a missing key, so an English default is used instead.
            if (newSubTitle == null)
            {
                newSubTitle = "Version Information";
            }

            newText = TryFindLanguageText("VersionInformationDescription");

            if (newText == null)
            {
                newText = "The drivers, BIOS, Firmware, Software and other supported updates will be listed here.";
            }

            ChangeText2MessageBox(newTitle, newSubTitle, newText);
        }

        private void ShowCheckButton2MessageBox()
        {
            Thickness arrowLeftMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftVisibility = Visibility.Visible;

            Thickness arrowUpMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpVisibility = Visibility.Collapsed;

            string newTitle = string.Empty;
            string newSubTitle = string.Empty;
            string newText = string.Empty;

            double newLeft = Double.Parse("1665");
            // Same left edge as the version step, but higher up, at top 110.
            double newTop = Double.Parse("110");

            ChangePosition2MessageBox(newLeft, newTop);
            ChangeTailPosition2MessageBox(arrowUpVisibility, arrowUpMargin, arrowLeftVisibility, arrowLeftMargin);

            newTitle = TryFindTitle();

            newSubTitle = TryFindLanguageText("CheckUpdate");

            if (newSubTitle == null)
            {
                newSubTitle = "Check updates";
            }

            newText = TryFindLanguageText("CheckUpdateDescription");

            if (newText == null)
            {
                newText = "Press to check whether there are latest updates on the server.";
            }

            ChangeText2MessageBox(newTitle, newSubTitle, newText);
        }

        private void ShowLiveUpdate2MessageBox()
        {
            Thickness arrowLeftMargin = new Thickness(0, 40, 0, 0);
            Visibility arrowLeftVisibility = Visibility.Collapsed;

            Thickness arrowUpMargin = new Thickness(40, 0, 0, 0);
            Visibility arrowUpVisibility = Visibility.Visible;

            string newTitle = string.Empty;
            string newSubTitle = string.Empty;
            string newText = string.Empty;

            // This step shows the up tail instead of the left tail, and the box sits further left
            // beside the list.
            double newLeft = Double.Parse("1465");
            double newTop = Double.Parse("360");

            ChangePosition2MessageBox(newLeft, newTop);
            ChangeTailPosition2MessageBox(arrowUpVisibility, arrowUpMargin, arrowLeftVisibility, arrowLeftMargin);

            newTitle = TryFindTitle();

            newSubTitle = TryFindLanguageText("Updating");

            if (newSubTitle == null)
            {
                newSubTitle = "Updating List";
            }

            newText = TryFindLanguageText("UpdatingDescription");

            if (newText == null)
            {
                newText = "All available updates will be listed here. You can select all or choose one you need to install. Remind! Some updates may require to reboot your system. Make sure you have save all the files before processed.";
            }

            ChangeText2MessageBox(newTitle, newSubTitle, newText);
        }

        private void ChangePosition2MessageBox(double newLeft, double newTop)
        {
            // These are attached Canvas properties, so they position the box only while its parent
            // is a Canvas.
            Canvas.SetLeft(UcInstructionMessageBox, newLeft);
            Canvas.SetTop(UcInstructionMessageBox, newTop);
        }

        private void ChangeTailPosition2MessageBox(Visibility arrowUpVisibility, Thickness arrowUpMargin, Visibility arrowLeftVisibility, Thickness arrowLeftMargin)
        {
            if (UcInstructionMessageBox.ArrowUpTailVisibility != arrowUpVisibility)
            {
                UcInstructionMessageBox.ArrowUpTailVisibility = arrowUpVisibility;
            }

            // A margin is applied only to the tail being shown, so a hidden tail keeps whatever
            // margin it last had.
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

        private void ChangeText2MessageBox(string newTitle, string newSubTitle, string newText)
        {
            UcInstructionMessageBox.Title = newTitle;
            UcInstructionMessageBox.SubTitle = newSubTitle;
            UcInstructionMessageBox.Text = newText;
        }

        private void ShowHighlightBorder(int newIndex)
        {
            Visibility borderVisiblility = Visibility.Visible;
            double newWidth = 0;
            double newHeight = 0;

            double newLeft = 0;
            double newTop = 0;

            // Each index goes with one step's message: 1 with version information, 2 with check
            // updates, and 3 with the updating list. For example, 2 places a 250 by 85 rectangle
            // at (1410, 134). Any other index hides the border.
            switch (newIndex)
            {
                case 1:
                    newWidth = 1420;
                    newHeight = 1000;
                    newLeft = 240;
                    newTop = 230;
                    break;
                case 2:
                    newWidth = 250;
                    newHeight = 85;
                    newLeft = 1410;
                    newTop = 134;
                    break;
                case 3:
                    newWidth = 2400;
                    newHeight = 920;
                    newLeft = 240;
                    newTop = 310;
                    break;
                default:
                    borderVisiblility = Visibility.Collapsed;
                    break;
            }

            // Size and position are written only when the border is shown, so a collapsed border
            // keeps its last geometry.
            if (borderVisiblility == Visibility.Visible)
            {
                Canvas.SetLeft(HighlightUserControlBorder, newLeft);
                Canvas.SetTop(HighlightUserControlBorder, newTop);
                HighlightUserControlBorder.Width = newWidth;
                HighlightUserControlBorder.Height = newHeight;
            }

            if (HighlightUserControlBorder.Visibility != borderVisiblility)
            {
                HighlightUserControlBorder.Visibility = borderVisiblility;
            }
        }

        private void ChangeButtonContent()
        {
            string btnContent = string.Empty;

            // Both captions fall back to English when the reader has no entry for the key.
            btnContent = TryFindLanguageText("Skip");

            if (btnContent == null)
            {
                btnContent = "Skip";
            }

            UcInstructionMessageBox.SkipButtonContent = btnContent;

            btnContent = TryFindLanguageText("Finish");

            if (btnContent == null)
            {
                btnContent = "Finish";
            }

            UcInstructionMessageBox.FinishButtonContent = btnContent;
        }

        private void UcInstructionMessageBox_CloseButtonClick(object sender, RoutedEventArgs e)
        {
            RaiseOnCloseButtonClick();
        }

        private void UcInstructionMessageBox_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // Only events whose sender is the inner message box are handled; others that bubble up
            // are ignored.
            if (!(sender is InstructionMessageBox))
            {
                return;
            }

            switch (e.NewValue)
            {
                case 1:
                    ShowVersionInfo2MessageBox();
                    ShowHighlightBorder(e.NewValue);
                    break;
                case 2:
                    // Step 2 depends on the page. Update_Page highlights the check button, while
                    // Update_Page_2 goes straight to the updating list and its highlight 3. On any
                    // other page, step 2 changes nothing, and the box keeps step 1's text and
                    // highlight.
                    if (NavigationStatus.Current_Page_Nav == Nav_Class.Page_Nav_enum.Update_Page)
                    {
                        ShowCheckButton2MessageBox();
                        ShowHighlightBorder(e.NewValue);
                    }
                    else if (NavigationStatus.Current_Page_Nav == Nav_Class.Page_Nav_enum.Update_Page_2)
                    {
                        ShowLiveUpdate2MessageBox();
                        ShowHighlightBorder(3);
                    }
                    break;
                case 3:
                    // Step 3 is reached only on pages that were given three steps in
                    // ChangeMaximizeValue2MessageBox.
                    ShowLiveUpdate2MessageBox();
                    ShowHighlightBorder(e.NewValue);
                    break;
            }
        }

        private string TryFindTitle()
        {
            string newTitle = string.Empty;
            string tutorialText = string.Empty;
            string updateCenterText = string.Empty;

            tutorialText = TryFindLanguageText("Tutorial");

            if (tutorialText == null)
            {
                tutorialText = "Tutorial";
            }

            updateCenterText = TryFindLanguageText("Update center");

            if (updateCenterText == null)
            {
                updateCenterText = "Update Center";
            }

            // Joins the two parts; with both fallbacks, this gives "Tutorial - Update Center".
            newTitle = $"{tutorialText} - {updateCenterText}";

            return newTitle;
        }

        private string TryFindLanguageText(string resourceKey)
        {
            string newText = string.Empty;
            string systemLanguage = string.Empty;

            // An empty or null key returns string.Empty rather than null, so a caller keeps the
            // empty text instead of using its fallback.
            if (string.IsNullOrEmpty(resourceKey) || string.IsNullOrEmpty(resourceKey))
            {
                return newText;
            }

            // On first use without an assigned reader, one is built for the system language
            // against the "GCC" resource and kept for all later lookups.
            if (m_languageReader == null)
            {
                systemLanguage = Tool_Fun.Get_System_Lang();
                m_languageReader = new Lang();
                m_languageReader.Set_Lang_File_Resource(systemLanguage, "GCC");
            }


            // Callers treat a null result from the reader as missing text.
            newText = m_languageReader.Get_Lang(resourceKey);

            return newText;
        }
    }
}
