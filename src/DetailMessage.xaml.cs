/*
 * Page that shows one message string in two text elements and hooks a caller-supplied handler to
 * its start button's click.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BradeRo
{
    /// <summary>
    /// DetailMessage.xaml 的互動邏輯
    /// </summary>
    public partial class DetailMessage : Page
    {
        public DetailMessage(string str ,RoutedEventHandler ButtonEvent )
        {
            // Must run first so the named controls exist.
            InitializeComponent();
            message.Text = str;
            Wmessage.Text = str;
            StartButton.Click += ButtonEvent;
        }
    }
}
