/*
 * Code-behind for the Rat user control; the constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace File_Marker.Windows
{
    /// <summary>
    /// Interaction logic for Rat.xaml
    /// </summary>
    public partial class Rat : UserControl
    {
        public Rat()
        {
            InitializeComponent();
        }
    }
}
