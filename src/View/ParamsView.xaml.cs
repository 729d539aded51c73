using System.Windows.Controls;

namespace Diploma.View
{
    /// <summary>
    /// Экран параметров печати и наименований предметов и курсов.
    /// </summary>
    public partial class ParamsView : UserControl
    {
        public ParamsView()
        {
            InitializeComponent();
        }
    }
}
