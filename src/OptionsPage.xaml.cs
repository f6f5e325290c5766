/*
 * Builds the options screen from a localized ResourceDictionary and shows each option's text from
 * it, showing option 2 and the delete-restore button only when their checks pass. Hovering an
 * option button replaces any detail Frame in the stack panel with a new one for that option and
 * stores the option's index in tag. The detail message's button then calls Button_Click, which
 * reads that stored tag to pick the page to navigate to. The image handlers swap the cursor and
 * open the tutorial dialog.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BradeRo.OptionsFolder;
using BradeRo.ConfirmFolder;
using System.IO;

namespace BradeRo
{
    /// <summary>
    /// Interaction logic for OptionsPage.xaml
    /// </summary>
    public partial class OptionsPage : Page
    {
        /// <summary>
        /// Kept so the pages opened from Button_Click get the same localized strings.
        /// </summary>
        private ResourceDictionary dict;

        public OptionsPage(ResourceDictionary dict)
        {
            this.InitializeComponent();
            this.dict = dict;
            // Merging lets the XAML resolve the same keys as resources.
            this.Resources.MergedDictionaries.Add(dict);

            #region Set Options Text
            Option1.Text = dict["Option1"].ToString();
            Option2.Text = dict["Option2"].ToString();
            Option3.Text = dict["Option3"].ToString();
            DelRestoreButton.Text = dict["Option4"].ToString();
            #endregion
            #region Set Option Messages
            // Array order must match the button Tag values 0–3, because OptionMessage[tag] picks
            // the message.
            OptionMessage = new string[] { dict["Option1Message"].ToString(), dict["Option2Message"].ToString(), dict["Option3Message"].ToString(), dict["Option4Message"].ToString() };
            #endregion

            #region Show or hide Option2 by eDriver folder check

            DirectoryInfo dirTest = new DirectoryInfo(@"C:\eSupport\eDriver");  //only a few type system has this folder

            if (dirTest.Exists)
            {
                Option2.Visibility = Visibility.Visible;
                
            }
            else
            {
                // Hidden still reserves the layout slot, so the other buttons keep their
                // positions.
                Option2.Visibility = Visibility.Hidden;
                
            }
            #endregion

            #region Show or hide Delete Restore partition button

            // A return of 0 shows the button; any other value hides it.
            if (CallDLL.IsNeedDelRestore() == 0)
            {
                DelRestoreButton.Visibility = Visibility.Visible;
            }
            else
            {
                DelRestoreButton.Visibility = Visibility.Hidden;
            }
            #endregion
        }

        /// <summary>
        /// Set on each hover and read later by Button_Click, so a click acts on the most recently
        /// hovered option.
        /// </summary>
        private int tag;
        string[] OptionMessage = new string[4];

        private void OptionButton_MouseEnter(object sender, MouseEventArgs e)
        {
            /* Auto change the host button and translate detail message.
             * message means fix issue or warning.
             * If I enter new button will remove the old one.
            */

            int index = 0;
            // Index ends at the first Frame's position, or at the child count when no Frame
            // exists.
            foreach (UIElement elements in stackpanel.Children)
            {
                if (elements.GetType().Equals(typeof(Frame)))
                {
                    //I use type frame to save detail massage
                    break;
                }
                ++index;
            }
            // Removal runs only above four children, so the old Frame goes before the new one is
            // inserted.
            if (stackpanel.Children.Count > 4)
            {
                //the Frame location depend on return button click count. 
                //click 2 times = stackpanel.Children.Count = 6
                stackpanel.Children.RemoveAt(index);
            }

            Frame frame = new Frame();
            // The Tag must parse to 0–3, or the OptionMessage lookup throws.
            tag = int.Parse(((Button_Option_Template)sender).Tag.ToString());
            DetailMessage detailmessage = new DetailMessage(OptionMessage[tag], new RoutedEventHandler(Button_Click));
            frame.NavigationService.Navigate(detailmessage);

            // Inserting at tag + 1 puts the Frame just after the hovered button's slot. For
            // example, tag 2 inserts at index 3.
            stackpanel.Children.Insert(tag + 1, frame);

            //frame will be put next button of host.
        }

        private void Button_Click(object sender, System.EventArgs e)
        {
            // The window stays disabled only while the navigation call runs.
            Window.GetWindow(this).IsEnabled = false;
            // Tags 0 and 1 open the USB page with different keys, 2 opens recovery and 3 opens the
            // delete confirmation. Any other value navigates nowhere.
            switch (tag)
            {
                case 0:
                    {
                        InsertUSBPage insertUSBpage = new InsertUSBPage(dict, "Option1");

                        NavigationService.Navigate(insertUSBpage);
                    }
                    break;
                case 1:
                    {
                        InsertUSBPage insertUSBpage = new InsertUSBPage(dict, "Option2");

                        NavigationService.Navigate(insertUSBpage);
                    }
                    break;
                case 2:
                    {
                        BradeRo.Recovery.RecoveryPage recoveryPage = new BradeRo.Recovery.RecoveryPage(dict);

                        NavigationService.Navigate(recoveryPage);
                    }
                    break;
                case 3:
                    {
                        ConfirmPage confirmPage = new ConfirmPage(dict, "DeletePartition");

                        NavigationService.Navigate(confirmPage);
                    }
                    break;

            }

            Window.GetWindow(this).IsEnabled = true;
        }

        private void Image_MouseEnter_1(object sender, MouseEventArgs e)
        {
            // OverrideCursor applies to the whole application, not just this image.
            Mouse.OverrideCursor = Cursors.Hand;
        }

        private void Image_MouseLeave_1(object sender, MouseEventArgs e)
        {
            // Null clears the override so elements use their own cursors again.
            Mouse.OverrideCursor = null;
        }

        private void Image_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            BradeRo.TutorialFolder.TutorialPage tutorialPage = new BradeRo.TutorialFolder.TutorialPage(dict);
            // ShowDialog blocks this handler until the tutorial window closes.
            tutorialPage.ShowDialog();
        }
    }
}
