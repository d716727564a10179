/*
 * A step-by-step instruction callout: it holds a current step Value between MinimizeValue and
 * MaximizeValue, shows it as "n/max" in a step box, and switches its Back, Skip, Next and Finish
 * buttons to match. The Back and Next handlers move Value by one. Each change of Value goes
 * through the static property-changed callback into HandleOnValuePropertyChanged, which refreshes
 * the buttons and then raises the bubbling ValueChanged event, so a host can swap text, tails and
 * position for the new step. Changing MaximizeValue refreshes the counter and buttons for the
 * current step without raising ValueChanged. Skip and Finish only raise CloseButtonClick and leave
 * closing to whoever handles it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;

namespace WELMELIO
{
    /// <summary>
    /// Interaction logic for InstructionMessageBox.xaml
    /// </summary>
    public partial class InstructionMessageBox : UserControl
    {
        //// Routed events
        public static readonly RoutedEvent CloseButtonClickEvent = EventManager.RegisterRoutedEvent("CloseButtonClick",
            RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(InstructionMessageBox));

        /// <summary>
        /// CLR wrapper over the registered routed event, so handlers can be attached with += or in
        /// XAML. Because the strategy is Bubble, ancestors of this control also receive it.
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            add { AddHandler(CloseButtonClickEvent, value); }
            remove { RemoveHandler(CloseButtonClickEvent, value); }

        }

        //// Define the ValueChanged event and CLR accessor
        public static readonly RoutedEvent
            ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int>), typeof(InstructionMessageBox));

        /// <summary>
        /// Carries the old and new step numbers. It is raised only after the buttons have been
        /// updated for the new step, so a handler already sees the control in its new state.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        //// Dependency Properties
        public static readonly  DependencyProperty
            ValueProperty = DependencyProperty.Register("Value",
            typeof(int), typeof(InstructionMessageBox),
            new PropertyMetadata(1, OnValuePropertyChanged));

        /// <summary>
        /// Lower bound of Value, default 1. Both the clamping in the Value setter and the early
        /// return in BackButton_Click stop at it.
        /// </summary>
        public static readonly DependencyProperty
            MinimizeValueProperty = DependencyProperty.Register("MinimizeValue",
            typeof(int), typeof(InstructionMessageBox),
            new PropertyMetadata(1));

        /// <summary>
        /// Upper bound and the number shown after the slash in the counter, default 3. A change
        /// runs OnMaximizeValuePropertyChanged, which redraws the counter and buttons for the
        /// current Value.
        /// </summary>
        public static readonly DependencyProperty
            MaximizeValueProperty = DependencyProperty.Register("MaximizeValue",
            typeof(int), typeof(InstructionMessageBox),
            new PropertyMetadata(3, OnMaximizeValuePropertyChanged));

        /// <summary>
        /// Of the two tails, only the left one is visible by default. A host that switches to the
        /// up tail sets these visibility and margin properties together.
        /// </summary>
        public static readonly DependencyProperty
            ArrowUpTailVisibilityProperty = DependencyProperty.Register("ArrowUpTailVisibility",
            typeof(Visibility), typeof(InstructionMessageBox),
            new PropertyMetadata(/*default*/Visibility.Collapsed));

        /// <summary>
        /// The up tail sits 40 units in from the left edge by default, while the left tail below
        /// sits 40 units down from the top.
        /// </summary>
        public static readonly DependencyProperty
            ArrowUpTailMarginProperty = DependencyProperty.Register("ArrowUpTailMargin",
            typeof(Thickness), typeof(InstructionMessageBox),
            new PropertyMetadata(new Thickness(40, 0, 0, 0)));

        public static readonly DependencyProperty
            ArrowUpTailHorizontalAlignmentProperty = DependencyProperty.Register("ArrowUpTailHorizontalAlignment",
            typeof(HorizontalAlignment), typeof(InstructionMessageBox),
            new PropertyMetadata(/*default*/HorizontalAlignment.Stretch));

        public static readonly DependencyProperty
            ArrowLeftTailVisibilityProperty = DependencyProperty.Register("ArrowLeftTailVisibility",
            typeof(Visibility), typeof(InstructionMessageBox),
            new PropertyMetadata(/*default*/Visibility.Visible));

        public static readonly DependencyProperty
            ArrowLeftTailMarginProperty = DependencyProperty.Register("ArrowLeftTailMargin",
            typeof(Thickness), typeof(InstructionMessageBox),
            new PropertyMetadata(new Thickness(0, 40, 0, 0)));

        /// <summary>
        /// Title, SubTitle and Text default to their own names until a host assigns real strings.
        /// </summary>
        public static readonly DependencyProperty
            TitleProperty = DependencyProperty.Register("Title",
            typeof(string), typeof(InstructionMessageBox),
            new PropertyMetadata("Title"));

        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle",
            typeof(string), typeof(InstructionMessageBox),
            new PropertyMetadata("SubTitle"));

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text",
            typeof(string), typeof(InstructionMessageBox),
            new PropertyMetadata("Text"));

        /// <summary>
        /// Default captions for the two buttons that end the walkthrough; hosts can replace them
        /// with localized text.
        /// </summary>
        public static readonly DependencyProperty
            SkipButtonContentProperty = DependencyProperty.Register("SkipButtonContent",
            typeof(string), typeof(InstructionMessageBox),
            new PropertyMetadata("Skip"));

        public static readonly DependencyProperty
            FinishButtonContentProperty = DependencyProperty.Register("FinishButtonContent",
            typeof(string), typeof(InstructionMessageBox),
            new PropertyMetadata("Finish"));

        //// Property Accessors
        [Category("Behavior")]
        public int Value
        {
            get { return (int)GetValue(ValueProperty); }
            set
            {
                // Clamps to the current bounds before storing. With bounds 1 and 3, setting 5
                // stores 3 and setting 0 stores 1. Only assignments made through this property are
                // clamped; a direct SetValue on ValueProperty stores the number as given.
                var requestedValue = value;

                if (requestedValue < MinimizeValue)
                {
                    requestedValue = MinimizeValue;
                }
                else if (requestedValue > MaximizeValue)
                {
                    requestedValue = MaximizeValue;
                }
                // If the clamped number equals the stored one, WPF raises no property change, so
                // neither the buttons nor ValueChanged update.
                SetValue(ValueProperty, requestedValue);
            }
        }

        [Category("Behavior")]
        public int MinimizeValue
        {
            get { return (int)GetValue(MinimizeValueProperty); }
            // The setter is private, so code outside this class cannot move the lower bound
            // through this property.
            private set
            {
                SetValue(MinimizeValueProperty, value);
            }
        }

        [Category("Behavior")]
        public int MaximizeValue
        {
            get { return (int)GetValue(MaximizeValueProperty); }
            set
            {
                SetValue(MaximizeValueProperty, value);
            }
        }

        [Description("Up Arrow Tail Visibility")]
        [Category("Arrow")]
        public Visibility ArrowUpTailVisibility
        {
            get { return (Visibility)GetValue(ArrowUpTailVisibilityProperty); }
            set { SetValue(ArrowUpTailVisibilityProperty, value); }
        }

        [Description("Up Arrow Tail Margin")]
        [Category("Arrow")]
        public Thickness ArrowUpTailMargin
        {
            get { return (Thickness)GetValue(ArrowUpTailMarginProperty); }
            set { SetValue(ArrowUpTailMarginProperty, value); }
        }

        [Description("Up Arrow Tail HorizontalAlignment")]
        [Category("Arrow")]
        public HorizontalAlignment ArrowUpTailHorizontalAlignment
        {
            get { return (HorizontalAlignment)GetValue(ArrowUpTailHorizontalAlignmentProperty); }
            set { SetValue(ArrowUpTailHorizontalAlignmentProperty, value); }
        }

        [Description("Left Arrow Tail Visibility")]
        [Category("Arrow")]
        public Visibility ArrowLeftTailVisibility
        {
            get { return (Visibility)GetValue(ArrowLeftTailVisibilityProperty); }
            set { SetValue(ArrowLeftTailVisibilityProperty, value); }
        }

        [Description("Left Arrow Tail Margin")]
        [Category("Arrow")]
        public Thickness ArrowLeftTailMargin
        {
            get { return (Thickness)GetValue(ArrowLeftTailMarginProperty); }
            set { SetValue(ArrowLeftTailMarginProperty, value); }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string SkipButtonContent
        {
            get { return (string)GetValue(SkipButtonContentProperty); }
            set { SetValue(SkipButtonContentProperty, value); }
        }

        public string FinishButtonContent
        {
            get { return (string)GetValue(FinishButtonContentProperty); }
            set { SetValue(FinishButtonContentProperty, value); }
        }

        //// Raise the CloseButtonClick event
        protected void RaiseOnCloseButtonClick()
        {
            // Builds the args with the registered event so it bubbles from this control, and not
            // from the inner button that was clicked.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(routedEvent: CloseButtonClickEvent);
            RaiseEvent(routedEventArgs);
        }

        //// Raise the ValueChanged event
        protected void RaiseOnValueChanged(int oldValue, int newValue)
        {
            // The old and new values come from the dependency property change, so the new one is
            // already clamped when set through Value.
            var newArgs = new RoutedPropertyChangedEventArgs<int>(oldValue, newValue, ValueChangedEvent);
            RaiseEvent(newArgs);
        }
        public InstructionMessageBox()
        {
            InitializeComponent();
        }

        private void ShowInStepTextBox(int newIndex, int maximizeValue)
        {
            // Renders the counter as current/maximum; for example, step 2 of 3 gives "2/3".
            StepTextBox.Text = $"{newIndex}/{maximizeValue}";
        }

        private void ShowBackButtonGrid(int newIndex)
        {
            // Back is enabled only past the first step, and Skip at the first step or later. For
            // an index below MinimizeValue, neither branch runs and both stay disabled.
            bool backButtonIsEnabled = false;
            bool skipButtonIsEnabled = false;
            Visibility backButtonLayoutGridVisibility = Visibility.Visible;

            if (newIndex == MinimizeValue)
            {
                backButtonIsEnabled = false;
                skipButtonIsEnabled = true;
            }
            else if (newIndex > MinimizeValue)
            {
                backButtonIsEnabled = true;
                skipButtonIsEnabled = true;
            }

            BackButton.IsEnabled = backButtonIsEnabled;
            SkipButton.IsEnabled = skipButtonIsEnabled;

            // At the last step or beyond, the whole Back/Skip grid collapses and Finish becomes
            // the only way out. For example, Value 3 of 3 collapses it.
            if (newIndex >= MaximizeValue)
            {
                backButtonLayoutGridVisibility = Visibility.Collapsed;
            }

            if (BackButtonLayoutGrid.Visibility != backButtonLayoutGridVisibility)
            {
                BackButtonLayoutGrid.Visibility = backButtonLayoutGridVisibility;
            }
        }

        private void ShowNextButtonGrid(int newIndex)
        {
            Visibility nextButtonGridVisibility = Visibility.Visible;
            Visibility finishButtonGridVisibility = Visibility.Collapsed;

            // Next shows before the last step and Finish at or past it. With maximum 3, Values 1
            // and 2 show Next and Value 3 shows Finish.
            if (newIndex < MaximizeValue)
            {
                nextButtonGridVisibility = Visibility.Visible;
                finishButtonGridVisibility = Visibility.Collapsed;
            }
            else if (newIndex >= MaximizeValue)
            {
                nextButtonGridVisibility = Visibility.Collapsed;
                finishButtonGridVisibility = Visibility.Visible;
            }

            if (NextButtonGrid.Visibility != nextButtonGridVisibility)
            {
                NextButtonGrid.Visibility = nextButtonGridVisibility;
            }

            if (FinishButtonGrid.Visibility != finishButtonGridVisibility)
            {
                FinishButtonGrid.Visibility = finishButtonGridVisibility;
            }
        }

        //// Handle when property changed
        private void HandleOnValuePropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            // The step counter is not written here. Back and Next write it before they assign
            // Value, and the maximum handler writes it when the bound changes.
            int newValueData = 0;

            newValueData = (int)args.NewValue;


            // The buttons are updated before ValueChanged is raised, so a subscriber that reads
            // them, or changes Value again, starts from the new step's state.
            ShowBackButtonGrid(newValueData);
            ShowNextButtonGrid(newValueData);

            RaiseOnValueChanged((int)args.OldValue, newValueData);
        }

        private void HandleOnMaximizeValuePropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            int newValueData = 0;

            // Pairs the current Value with the new maximum. If Value is 2 and the maximum drops
            // from 3 to 2, the counter becomes "2/2" and Finish replaces Next. Value itself is not
            // clamped again when the maximum falls below it.
            newValueData = (int)args.NewValue;
            
            ShowInStepTextBox(Value, newValueData);

            // The buttons follow the new maximum: Finish replaces Next and the Back/Skip grid
            // collapses when the current step becomes the last, and the reverse when more steps
            // now remain.
            ShowBackButtonGrid(Value);
            ShowNextButtonGrid(Value);
        }

        /// <summary>
        /// Skip ends the walkthrough early with the same event that Finish raises.
        /// </summary>
        private void SkipButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseOnCloseButtonClick();
        }

        private void FinishButton_Click(object sender, RoutedEventArgs e)
        {
            RaiseOnCloseButtonClick();
        }


        private void BackButton_Click(object sender, RoutedEventArgs e)
        {

            int newValuesData = 0;

            // At the first step, Back does nothing. Otherwise the counter is written first, and
            // assigning Value then triggers the button refresh and ValueChanged.
            if (Value == MinimizeValue)
            {
                return;
            }

            newValuesData = Value - 1;

            ShowInStepTextBox(newValuesData, MaximizeValue);

            Value = newValuesData;

        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            int newValuesData = 0;
            
            // At or past the maximum, Next does nothing. For example, Value 2 of 3 becomes 3: the
            // counter shows "3/3", and the change callback swaps Next for Finish and collapses the
            // Back/Skip grid.
            if (Value >= MaximizeValue)
            {
                return;
            }

            newValuesData = Value + 1;

            ShowInStepTextBox(newValuesData, MaximizeValue);

            Value = newValuesData;
        }

        private static void OnValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Static callback from ValueProperty's metadata that routes the change to the instance
            // whose property changed. ValueChanged subscribers run synchronously inside the try
            // below, so an exception they throw is caught there and does not reach the code that
            // set Value.
            InstructionMessageBox newInstructionMessageBox = null;

            newInstructionMessageBox = obj as InstructionMessageBox;

            if (newInstructionMessageBox == null)
            {
                return;
            }

            try
            {
                newInstructionMessageBox.HandleOnValuePropertyChanged(args);
            }
            catch (Exception)
            {

            }
        }

        private static void OnMaximizeValuePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Static callback from MaximizeValueProperty's metadata. Like the Value callback, it
            // ignores other object types and catches any exception thrown while redrawing.
            InstructionMessageBox newInstructionMessageBox = null;

            newInstructionMessageBox = obj as InstructionMessageBox;

            if (newInstructionMessageBox == null)
            {
                return;
            }

            try
            {
                newInstructionMessageBox.HandleOnMaximizeValuePropertyChanged(args);
            }
            catch (Exception)
            {

            }
        }
    }
}
