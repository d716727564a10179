/*
 * Holds a display string and a font size, starting at "SELECT LED EFFECT" and 50, and raises
 * PropertyChanged with the property's name on every set so that bound views refresh.
 */
namespace Pattern_But_Usercontrol {
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    public class Font_Fun : INotifyPropertyChanged     {
        private double _fontSize = 50;
        private string _Text_value = "SELECT LED EFFECT";

        public string Text_value {
            get {
                return _Text_value;
            }
            set {
                _Text_value = value;
                OnPropertyChanged("Text_value");
            }
        }
        public double FontSize {
            get {
                return _fontSize;
            }

            set {
                _fontSize = value;
                OnPropertyChanged("FontSize");
            }
        }

        // 實現介面成員
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // The null-conditional skips raising when nothing has subscribed; each setter passes
            // its name explicitly rather than relying on CallerMemberName.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
