/*
 * Provides a reusable button-style control whose image, text, title and click handler are set as
 * dependency properties. XAML can therefore assign or bind them per instance. Each property
 * wrapper only forwards to GetValue or SetValue. Defaults are a null image, empty strings and a
 * null handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace BradeRo.Recovery
{
    /// <summary>
    /// Interaction logic for Button_Blog_Template.xaml
    /// </summary>
    public partial class Button_Blog_Template : UserControl
    {
        public Button_Blog_Template()
        {
            this.InitializeComponent();
        }



        public ImageSource Image
        {
            // XAML and bindings call GetValue and SetValue directly, so logic added to these
            // wrappers would be skipped.
            get { return (ImageSource)this.GetValue(ImageProperty); }
            set { this.SetValue(ImageProperty, value); }
        }

        public string ButtonText
        {
            get { return (string)this.GetValue(ButtonTextProperty); }
            set { this.SetValue(ButtonTextProperty, value); }
        }
        public string ButtonTitle
        {
            get { return (string)this.GetValue(ButtonTitleProperty); }
            set { this.SetValue(ButtonTitleProperty, value); }
        }

        /// <summary>
        /// The handler is stored as a property value rather than an event, so each instance holds
        /// one assigned delegate.
        /// </summary>
        public MouseButtonEventHandler Button_Click
        {
            get { return (MouseButtonEventHandler)this.GetValue(ButtonClickProperty); }
            set { this.SetValue(ButtonClickProperty, value); }
        }


        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(Button_Blog_Template), new UIPropertyMetadata(null));

        public static readonly DependencyProperty ButtonTextProperty = DependencyProperty.Register("ButtonText", typeof(string), typeof(Button_Blog_Template), new UIPropertyMetadata(""));

        public static readonly DependencyProperty ButtonTitleProperty = DependencyProperty.Register("ButtonTitle", typeof(string), typeof(Button_Blog_Template), new UIPropertyMetadata(""));

        /// <summary>
        /// The registered name must match the wrapper name "Button_Click" for XAML to resolve the
        /// property.
        /// </summary>
        public static readonly DependencyProperty ButtonClickProperty = DependencyProperty.Register("Button_Click", typeof(MouseButtonEventHandler), typeof(Button_Blog_Template), new UIPropertyMetadata(null));
    }
}
