/*
 * Provides a WPF user control for an option button whose picture and caption are set through the
 * Image and Text dependency properties. Mouse enter and leave handlers recolor the ButtonText
 * element: bright blue while hovered, dark gray after.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BradeRo.OptionsFolder
{
    /// <summary>
    /// Логика взаимодействия для Button_Option_Template.xaml
    /// </summary>
    public partial class Button_Option_Template : UserControl
    {
        #region Свойства

        /// <summary>
        /// The metadata has no default value, so Image stays null until it is assigned.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register
            (
            name: "Image",
            propertyType: typeof(ImageSource),
            ownerType: typeof(Button_Option_Template),
            typeMetadata: new UIPropertyMetadata()
            );

        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// Text defaults to an empty string rather than null.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register
            (
            name: "Text",
            propertyType: typeof(string),
            ownerType: typeof(Button_Option_Template),
            typeMetadata: new UIPropertyMetadata("")
            );

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        #endregion

        #region Конструктор

        public Button_Option_Template()
        {
            // This must run before either mouse handler fires, because it creates the ButtonText
            // element they recolor.
            InitializeComponent();
        }

        #endregion

        #region Кнопки наведения и покидания курсора на кнопки опций

        private void OptionButton_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each entry builds a new brush instead of reusing one.
            ButtonText.Foreground = new SolidColorBrush(Color.FromRgb(0, 194, 255));
        }

        private void OptionButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // This sets a fixed gray rather than restoring whatever color the text had before the
            // hover.
            ButtonText.Foreground = new SolidColorBrush(Color.FromRgb(77, 77, 77));
        }

        #endregion
    }
}
