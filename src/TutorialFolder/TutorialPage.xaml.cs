/*
 * Shows a four-step tutorial window that advances by itself on a timer and jumps to a step when
 * its button is clicked. The shared imageTag counter drives both: each tick, about every 1.03
 * seconds, shows new content for tags 0, 1, 2, 4 and 10, then counts up to 12 and wraps to 0. Each
 * click handler sets imageTag so the slideshow carries on from that step. Step 3 plays
 * TutorialMedia, while the other steps show still images in TutorialImage.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace BradeRo.TutorialFolder
{
    /// <summary>
    /// TutorialPage.xaml 的互動邏輯
    /// </summary>
    public partial class TutorialPage : Window
    {
        /// <summary>
        /// Source of the step texts, merged into the window resources when the window loads.
        /// </summary>
        ResourceDictionary dict;
        public TutorialPage(ResourceDictionary dict)
        {
            InitializeComponent();

            this.dict = dict;
        }
        /// <summary>
        /// Position in the 13-tick slideshow cycle (0 to 12); both the click handlers and the timer
        /// write to it.
        /// </summary>
        int imageTag = 1;

        /// <summary>
        /// Setting the tag to 1 makes the next tick show step 1's second image (Image_USB_03), the
        /// same as the cycle would.
        /// </summary>
        private void step1ImageDown(object sender, MouseButtonEventArgs e)
        {
            TutorialMedia.Visibility = Visibility.Hidden;
            TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_USB_02.png"));
            TutorialStepMessage.Text = dict["TutorialStep1"].ToString();
            WTutorialStepMessage.Text = dict["TutorialStep1"].ToString();
            step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Click.png"));
            step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2_Normal.png"));
            step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3_Normal.png"));
            step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4_Normal.png"));
            imageTag = 1;
        }

        /// <summary>
        /// The tag becomes 3, which the tick ignores before advancing to 4, so the step 2 image
        /// stays for about two ticks before the video step.
        /// </summary>
        private void step2ImageDown(object sender, MouseButtonEventArgs e)
        {
            TutorialMedia.Visibility = Visibility.Hidden;
            TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_Step2.png"));
            TutorialStepMessage.Text = dict["TutorialStep2"].ToString();
            WTutorialStepMessage.Text = dict["TutorialStep2"].ToString();
            step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2.png"));
            step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Normal.png"));
            step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3_Normal.png"));
            step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4_Normal.png"));
            imageTag = 3;
        }

        /// <summary>
        /// The tag becomes 5, so ticks 5 to 9 leave the video playing until tag 10 moves to step 4.
        /// </summary>
        private void step3ImageDown(object sender, MouseButtonEventArgs e)
        {
            TutorialMedia.Visibility = Visibility.Visible;
            TutorialMedia.Position = TimeSpan.Zero;
            TutorialMedia.Play();
            TutorialStepMessage.Text = dict["TutorialStep3"].ToString();
            WTutorialStepMessage.Text = dict["TutorialStep3"].ToString();
            step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3.png"));
            step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2_Normal.png"));
            step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Normal.png"));
            step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4_Normal.png"));
            imageTag = 5;
        }

        /// <summary>
        /// The tag becomes 11, so ticks 11 and 12 keep step 4 on screen before the wrap to 0
        /// returns to step 1.
        /// </summary>
        private void step4ImageDown(object sender, MouseButtonEventArgs e)
        {
            TutorialMedia.Visibility = Visibility.Hidden;
            TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_Step4.png"));
            TutorialStepMessage.Text = dict["TutorialStep4"].ToString();
            WTutorialStepMessage.Text = dict["TutorialStep4"].ToString();
            step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4.png"));
            step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3_Normal.png"));
            step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2_Normal.png"));
            step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Normal.png"));
            imageTag = 11;
        }

        /// <summary>
        /// Setting DialogResult closes the window and returns true to ShowDialog; the Closed
        /// handler then stops the timer.
        /// </summary>
        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Window_Loaded_1(object sender, RoutedEventArgs e)
        {
            this.Resources.MergedDictionaries.Add(dict);
            TutorialStepMessage.Text = dict["TutorialStep1"].ToString();
            WTutorialStepMessage.Text = dict["TutorialStep1"].ToString();
            TutorialMedia.Play();
            TutorialMedia.Stop();
            // Interval is 1 second plus 30 milliseconds.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 1, 30);
            timer.Tick += delegate(object o, EventArgs e2)
            {
                switch (imageTag)
                {
                    // Tag 0 resets only the step 1 and step 4 buttons, since the previous visible
                    // step in the cycle is step 4.
                    case 0:
                        TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_USB_02.png"));
                        step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Click.png"));
                        step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4_Normal.png"));
                        break;
                    case 1:
                        TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_USB_03.png"));
                        break;
                    case 2:
                        TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_Step2.png"));
                        TutorialStepMessage.Text = dict["TutorialStep2"].ToString();
                        WTutorialStepMessage.Text = dict["TutorialStep2"].ToString();
                        step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2.png"));
                        step1Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step1_Normal.png"));
                        break;
                    case 4:
                        TutorialMedia.Visibility = Visibility.Visible;
                        // Unlike the click handler, which restarts at zero, the automatic cycle
                        // restarts the video at 1 millisecond.
                        TutorialMedia.Position = new TimeSpan(0, 0, 0, 0, 1);
                        TutorialMedia.Play();
                        WTutorialStepMessage.Text = dict["TutorialStep3"].ToString();
                        TutorialStepMessage.Text = dict["TutorialStep3"].ToString();
                        step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3.png"));
                        step2Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step2_Normal.png"));
                        break;
                    case 10:
                        TutorialMedia.Visibility = Visibility.Hidden;
                        TutorialImage.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Image_Step4.png"));
                        WTutorialStepMessage.Text = dict["TutorialStep4"].ToString();
                        TutorialStepMessage.Text = dict["TutorialStep4"].ToString();
                        step4Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step4.png"));
                        step3Image.Source = new BitmapImage(new Uri("pack://application:,,,../Images/Button_Step3_Normal.png"));
                        break;
                    case 3:
                        break;
                    default:
                        break;
                }
                // Tags 3, 5 to 9, 11 and 12 change nothing, so each step stays on screen for
                // several ticks before the next case fires.
                if (imageTag < 12)
                {
                    imageTag++;
                }
                else
                {
                    imageTag = 0;
                }
            };
            timer.Start();
            // Stops the timer once the window closes, so its tick handler no longer updates the
            // window's elements.
            Closed += delegate { timer.Stop(); };
        }
    }
}
