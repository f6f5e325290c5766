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



        /// <summary>
        /// XAML and bindings set the dependency property directly and bypass these wrappers, so
        /// keep them to GetValue and SetValue only.
        /// </summary>
        public ImageSource Image
        {
            get { return (ImageSource)this.GetValue(ImageProgerty); }
            set { this.SetValue(ImageProgerty, value); }
        }

        public string ButtonText
        {
            get { return (string)this.GetValue(ButtonTextProgerty); }
            set { this.SetValue(ButtonTextProgerty, value); }
        }
        public string ButtonTitle
        {
            get { return (string)this.GetValue(ButtonTitleProgerty); }
            set { this.SetValue(ButtonTitleProgerty, value); }
        }

        public MouseButtonEventHandler Button_Click
        {
            get { return (MouseButtonEventHandler)this.GetValue(ButtonClickProgerty); }
            set { this.SetValue(ButtonClickProgerty, value); }
        }


        /// <summary>
        /// Each registered name must equal its wrapper property's name for XAML to resolve it.
        /// </summary>
        public static readonly DependencyProperty ImageProgerty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(Button_Blog_Template), new UIPropertyMetadata(null));

        /// <summary>
        /// Defaults to an empty string, so an unset text reads "" rather than null.
        /// </summary>
        public static readonly DependencyProperty ButtonTextProgerty = DependencyProperty.Register("ButtonText", typeof(string), typeof(Button_Blog_Template), new UIPropertyMetadata(""));

        public static readonly DependencyProperty ButtonTitleProgerty = DependencyProperty.Register("ButtonTitle", typeof(string), typeof(Button_Blog_Template), new UIPropertyMetadata(""));

        /// <summary>
        /// This is a delegate stored as a property value, not an event, so it is assigned rather
        /// than subscribed with +=.
        /// </summary>
        public static readonly DependencyProperty ButtonClickProgerty = DependencyProperty.Register("Button_Click", typeof(MouseButtonEventHandler), typeof(Button_Blog_Template), new UIPropertyMetadata(null));
    }
}
