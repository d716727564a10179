/*
 * Defines routed event arguments that carry a colour as one unsigned 32-bit number, and the
 * delegate type for handlers that receive them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System;

namespace Color_Setting_Usercontrol
{
    /// <summary>
    /// Handler type of ucColorPicker.OnColorChange.
    /// </summary>
    public delegate void ColorChangeEventHandler(object sender, ColorEvent e);

    public class ColorEvent : RoutedEventArgs
    {
        public ColorEvent() : base()
        {

        }
        public ColorEvent(RoutedEvent routedEvent)
           : base(routedEvent)
        {
        }

        public ColorEvent(RoutedEvent routedEvent, Object source)
           : base(routedEvent, source)
        {
        }

        /// <summary>
        /// Holds the colour packed into a single integer rather than a Color struct; Color_Fun
        /// converts between the two forms.
        /// </summary>
        public UInt32 Color_Value
        {
            get; set;
        }

    }
}
