/*
 * Final page of a flow. On load it fills the title and message, in both plain and W-prefixed text
 * blocks, from dict keys chosen by option, then merges dict into its resources. Finish closes the
 * whole application. The info image acts as a link: hovering sets a hand cursor for the whole
 * application, leaving clears it, and a left click opens TutorialPage as a modal dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using BradeRo.InsertUSBFolder;
using BradeRo.TutorialFolder;

namespace BradeRo.MessageFolder
{
    /// <summary>
    /// MessagePage.xaml 的互動邏輯
    /// </summary>
    public partial class MessagePage : Page
    {
        private ResourceDictionary dict;

        private string option;

        /// <summary>
        /// option selects which completion texts Page_Loaded_1 shows.
        /// </summary>
        public MessagePage(ResourceDictionary dict, string option)
        {
            InitializeComponent();

            //Use settings value
            this.dict = dict;
            this.option = option;
        }

        private void FinishButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void Page_Loaded_1(object sender, RoutedEventArgs e)
        {
            // Option1 uses one key for both the title and the body, and it alone shows the info
            // image. Any unknown option leaves all texts empty.
            switch (option)
            {
                case "Option1":
                    WMessageTitle.Text = dict["CreatingImageCompleteMessage"].ToString();
                    MessageTitle.Text = dict["CreatingImageCompleteMessage"].ToString();
                    MessageText1.Text = dict["CreatingImageCompleteMessage"].ToString();
                    WMessageText1.Text = dict["CreatingImageCompleteMessage"].ToString();
                    infoImage.Visibility = Visibility.Visible;
                    break;

                case "Option2":
                    WMessageTitle.Text = dict["BackupCompleteTitle"].ToString();
                    MessageTitle.Text = dict["BackupCompleteTitle"].ToString();
                    MessageText1.Text = dict["BackupCompleteMessage"].ToString();
                    WMessageText1.Text = dict["BackupCompleteMessage"].ToString();
                    break;

                case "DeletePartition":
                    WMessageTitle.Text = dict["DeletePartitionCompleteTitle"].ToString();
                    MessageTitle.Text = dict["DeletePartitionCompleteTitle"].ToString();
                    MessageText1.Text = dict["DeletePartitionCompleteMessage"].ToString();
                    WMessageText1.Text = dict["DeletePartitionCompleteMessage"].ToString();
                    break;
            }
            //Use settings value
            Resources.MergedDictionaries.Add(dict);
        }

        /// <summary>
        /// Lays out the text once in the given font family and size, with invariant culture and
        /// left-to-right flow, and returns the height of the laid-out block. With no maximum width
        /// set, only explicit line breaks add lines, so a single-line string gives the height of
        /// one line.
        /// </summary>
        private double MeasureLineHeight(string text, double fontSize, string fontFamily)
        {
            FormattedText formattedText = new FormattedText(
            text,
            System.Globalization.CultureInfo.InvariantCulture,
            FlowDirection.LeftToRight,
            new Typeface(fontFamily),
            fontSize,
            Brushes.Black);

            return formattedText.Height;
        }

        private void Image_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // OverrideCursor applies to every element of the application, not just this image, so
            // MouseLeave has to clear it.
            Mouse.OverrideCursor = Cursors.Hand;
        }

        private void Image_MouseLeave_1(object sender, MouseEventArgs e)
        {
            // null clears the override, so each control shows its own cursor again.
            Mouse.OverrideCursor = null;
        }

        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // ShowDialog blocks this handler until the tutorial window closes, and each click
            // creates a new tutorial.
            var instructionPage = new TutorialPage(dict);
            instructionPage.ShowDialog();
        }
    }
}
