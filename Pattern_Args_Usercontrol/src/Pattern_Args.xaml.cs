/*
 * Wraps a slider in a WPF user control, exposing its header, integer value, inclusive minimum and
 * maximum, value text box visibility, move-to-point behaviour and locale as dependency properties.
 * Changes are reported through a bubbling ValueChanged routed event, raised only when the left
 * mouse button is released over the slider, not on every value change. Setting LocaleName runs a
 * static callback that forwards the new name to an instance method, which asks CulturesHelper for
 * localized texts and writes them into the maximum and minimum labels.
 */
using Pattern_Args_Usercontrol.Languages;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pattern_Args_Usercontrol
{
    /// <summary>
    /// Interaction logic for Pattern_Args.xaml
    /// </summary>
    public partial class Pattern_Args : UserControl
    {
        public Pattern_Args()
        {
            // Loads the XAML-defined tree, so the named labels used by the locale handler exist
            // only after this call.
            InitializeComponent();
        }


        #region Routed Events


        /// <summary>
        /// Handlers attach to the routed event, so listeners on ancestor elements also receive it
        /// as it bubbles up.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<double> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }


        /// <summary>
        /// Bubble routing lets a parent window handle ValueChanged without a reference to this
        /// control.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<double>), typeof(Pattern_Args));

        #endregion


        #region DependencyProperties



        #region Header
        /// <summary>
        /// Defaults to "Brightness" until a caller or binding sets it.
        /// </summary>
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Header.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(Pattern_Args), new UIPropertyMetadata("Brightness"));
        #endregion


        #region Value
        /// <summary>
        /// Registered under the name "Value", so XAML bindings use "Value" even though the backing
        /// field is named ValuedProperty.
        /// </summary>
        public int Value
        {
            get { return (int)GetValue(ValuedProperty); }
            set
            {
                SetValue(ValuedProperty, value);

            }
        }

        // Using a DependencyProperty as the backing store for Value.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValuedProperty =
            DependencyProperty.Register("Value", typeof(int), typeof(Pattern_Args), new UIPropertyMetadata(0));

        /// <summary>
        /// Builds the event arguments from the current value; the int widens to double to fit the
        /// slider-style handler type.
        /// </summary>
        protected void RaiseValueChanged(int newValue)
        {
            // Old and new values are both set to newValue, so handlers cannot read the previous
            // value from these arguments.
            RoutedPropertyChangedEventArgs<double> args = new RoutedPropertyChangedEventArgs<double>(newValue, newValue);
            args.RoutedEvent = ValueChangedEvent;
            RaiseEvent(args);
        }
        #endregion



        #region Minimum
        public int Minimum
        {
            get { return (int)GetValue(MinimumdProperty); }
            set { SetValue(MinimumdProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Minimum.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MinimumdProperty =
            DependencyProperty.Register("Minimum", typeof(int), typeof(Pattern_Args), new UIPropertyMetadata(0));


        #endregion


        #region Maximum
        /// <summary>
        /// The default range is 0 to 100 unless Minimum or Maximum is overridden.
        /// </summary>
        public int Maximum
        {
            get { return (int)GetValue(MaximumdProperty); }
            set { SetValue(MaximumdProperty, value); }
        }

        // Using a DependencyProperty as the backing store for Maximum.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MaximumdProperty =
            DependencyProperty.Register("Maximum", typeof(int), typeof(Pattern_Args), new UIPropertyMetadata(100));
        #endregion


        #region ValueTextBoxVisibility
        public Visibility ValueTextBoxVisibility
        {
            get { return (Visibility)GetValue(ValueTextBoxVisibilityProperty); }
            set { SetValue(ValueTextBoxVisibilityProperty, value); }
        }

        // Using a DependencyProperty as the backing store for ValueTextBoxVisibilityProperty.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ValueTextBoxVisibilityProperty =
            DependencyProperty.Register("ValueTextBoxVisibility", typeof(Visibility), typeof(Pattern_Args), new UIPropertyMetadata(Visibility.Visible));
        #endregion




        #region IsMoveToPointEnabled
        /// <summary>
        /// Defaults to true, so under the usual slider meaning a click on the track jumps straight
        /// to that point rather than stepping.
        /// </summary>
        public bool IsMoveToPointEnabled
        {
            get { return (bool)GetValue(IsMoveToPointEnabledProperty); }
            set { SetValue(IsMoveToPointEnabledProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsMoveToPointEnabledProperty.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsMoveToPointEnabledProperty =
            DependencyProperty.Register("IsMoveToPointEnabled", typeof(bool), typeof(Pattern_Args), new UIPropertyMetadata(true));
        #endregion




        public string LocaleName
        {
            get { return (string)GetValue(LocaleNameProperty); }
            set { SetValue(LocaleNameProperty, value); }
        }

        // Using a DependencyProperty as the backing store for LocaleName.This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LocaleNameProperty =
            DependencyProperty.Register("LocaleName", typeof(string), typeof(Pattern_Args), new PropertyMetadata("en-US", OnLocaleNameChanged));




        #endregion


        #region buisness logic
        /// <summary>
        /// Both bounds are inclusive: with Minimum 0 and Maximum 100, 100 passes and 101 fails; if
        /// Minimum exceeds Maximum, every value fails.
        /// </summary>
        private bool CheckValidNumericRange(int newValue)
        {
            return ((newValue >= Minimum) && (newValue <= Maximum));
        }


        private void HandleOnLocaleNameChangedChanged(string newLocaleName)
        {
            ArgsComboString argsComboString = null;

            // Blank or whitespace names return early and leave the labels as they are.
            if (string.IsNullOrEmpty(newLocaleName) || string.IsNullOrWhiteSpace(newLocaleName))
            {
                return;
            }

            // Fills argsComboString through the out parameter; a null result means no texts were
            // found, so the labels keep their previous content.
            Languages.CulturesHelper.GetText(newLocaleName, out argsComboString);
            if (argsComboString == null)
            {
                return;
            }

            this.MaximumLabel.Content = argsComboString.Maximum;
            this.MinimumLabel.Content = argsComboString.Minimum;

        }
        #endregion

        #region Control Events

        private void settingSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {

        }

        /// <summary>
        /// Fires on mouse-up, so a drag raises one ValueChanged at the end instead of one per step.
        /// </summary>
        private void settingSlider_PreviewMouseLeftBtnUp(object sender, MouseButtonEventArgs e)
        {
            Slider slider = sender as Slider;
            if (slider == null)
            {
                return;
            }

            // Reports the control's Value property rather than reading the slider's own value.
            this.RaiseValueChanged(this.Value);
        }




        #region DependencyEvents

        /// <summary>
        /// Static because dependency property callbacks are registered once per type; it casts the
        /// sender back to the instance to reach its labels.
        /// </summary>
        private static void OnLocaleNameChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            Pattern_Args pattern_Args = null;

            String newValue = String.Empty;

            pattern_Args = obj as Pattern_Args;
            if (pattern_Args == null)
            {
                return;
            }

            // Any exception from the cast or the locale lookup is caught and discarded, so a bad
            // locale leaves the labels unchanged instead of failing the property set.
            try
            {
                newValue = (String)args.NewValue;
                pattern_Args.HandleOnLocaleNameChangedChanged(newValue);


            }
            catch (Exception)
            {

            }

        }
        #endregion
        #endregion

    }
}
