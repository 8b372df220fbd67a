/*
 * A WPF user control whose sample button passes an empty message to printTextToTextBox, asking it
 * to jump to the bottom, then shows a message box titled Sample.
 */
using System.Windows;

namespace Spatial.RADF.FeatureSketcher
{
    public partial class FeatureSketcherWindow : System.Windows.Controls.UserControl
    {
        public FeatureSketcherWindow()
        {
            InitializeComponent();
        }

        private void btnSample_Click(object sender, RoutedEventArgs e)
        {
            printTextToTextBox("", false, true);

            MessageBox.Show("Sample Message Box", "Sample");

        }

        private void printTextToTextBox(string message, bool append, bool jumpToBottomOfText)
        {
        }

    }//..FeatureSketcherWindow
}
