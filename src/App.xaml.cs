using System.Windows;

namespace Diploma
{
    /// <summary>
    /// Приложение: ресурс Locator и главное окно задаются в App.xaml.
    /// </summary>
    public partial class App : Application
    {
    }
}
