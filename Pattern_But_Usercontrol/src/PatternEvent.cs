/*
 * Defines the routed-event argument type that the pattern button control raises, plus the matching
 * handler delegate.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Markup;

namespace Pattern_But_Usercontrol
{
    // 宣告 PatternChangeEventHandler 委派
    public delegate void PatternChangeEventHandler(object sender, PatternEvent e);

    // 自定義 EventArs 物件
    public class PatternEvent : RoutedEventArgs
    {
        /// <summary>
        /// Set after construction by the raiser; holds the pattern number parsed from the clicked
        /// button's Tag.
        /// </summary>
        public int Pattern_Type;

        public PatternEvent()
        {

        }
        public PatternEvent(RoutedEvent routedEvent) : base(routedEvent)
        {
        }
        public PatternEvent(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {

        }
    }
}
