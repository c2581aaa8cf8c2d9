using System.ComponentModel;
using System.Windows;

namespace VdcModuleVmUi.ClashDetection
{
    /// <summary>
    /// Shown while the clash detection worker runs; the worker's completion closes it.
    /// </summary>
    public partial class MyProgressBarWindow : Window
    {
        public MyProgressBarWindow()
        {
            InitializeComponent();
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Cancel and the window's frame both end up here. After the worker's completion
            // closes the window, the flag has no one left to read it.
            ClashDetectionControl.Cancelled = true;
        }
    }
}
