/*
 * Builds the debug tab from XAML and detaches it so the feature can place it in the application
 * ribbon.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Windows.Controls.Ribbon;
using Spatial.RADF.Core;
using Spatial.RADF.WPF;
namespace Spatial.RADF.FeatureDebug
{
    /// <summary>
    /// Interaction logic for FeatureDebugRibbon.xaml
    /// </summary>
    public partial class FeatureDebugRibbon : UserControl
    {
        public FeatureDebugRibbon()
        {
            InitializeComponent();
            Loaded += new RoutedEventHandler(FeatureDebugRibbon_Loaded);

            // create tab
            rbnDebug.Items.Remove(tabDebug);
            // Removing the tab from rbnDebug first frees it from its XAML parent, since WPF lets
            // an element have only one logical parent.
            TAB = tabDebug;
            tabDebug.DataContext = new CommandImpl();

        }

    }
}
