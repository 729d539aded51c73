using System.Windows.Controls;

namespace Diploma.View
{
    /// <summary>
    /// Экран справки: Help.xps в DocumentViewer.
    /// </summary>
    public partial class SubHelpView : UserControl
    {
        public SubHelpView()
        {
            InitializeComponent();
        }
    }
}
