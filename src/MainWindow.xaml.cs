using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using Diploma.MessageInfrastructure;
using Diploma.Model;
using Diploma.ViewModel;

namespace Diploma
{
    /// <summary>
    /// Main window over MainViewModel. It holds the subject and course names for the grid combo
    /// boxes, deletes stored rows on the Delete key and sends the grade drag and drop.
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Поля
        private readonly IDataService _serviceProxy;

        // строка оценки, с которой начато перетаскивание, и точка нажатия
        private int _dragFrom = -1;
        private Point _dragStart;
        #endregion

        #region Свойства
        public ObservableCollection<GradeName> GradeNames { get; } = new ObservableCollection<GradeName>();
        public ObservableCollection<CourseName> CourseNames { get; } = new ObservableCollection<CourseName>();
        #endregion

        #region Конструктор
        public MainWindow()
        {
            InitializeComponent();

            // тот же сервис данных, что у MainViewModel (зарегистрирован ViewModelLocator)
            _serviceProxy = ServiceLocator.Current.GetInstance<IDataService>();
            ReadGradeNames();
            ReadCourseNames();
            Messenger.Default.Register<ChangeGradeNameMessageCommunicator>(this, msg => ReadGradeNames());
            Messenger.Default.Register<ChangeCourseNameMessageCommunicator>(this, msg => ReadCourseNames());
        }
        #endregion

        #region Наименования
        private void ReadGradeNames()
        {
            GradeNames.Clear();
            foreach (GradeName gn in _serviceProxy.GetGradeNames()) GradeNames.Add(gn);
        }

        private void ReadCourseNames()
        {
            CourseNames.Clear();
            foreach (CourseName cn in _serviceProxy.GetCourseNames()) CourseNames.Add(cn);
        }
        #endregion

        #region Вкладки
        /// <summary>
        /// Only the tab control's own selection counts: the selection events of the grids and
        /// combo boxes inside the tabs bubble up to it too. The first tab may be selected while
        /// the window is still being built, before its DataContext is set; tab 0 is the start.
        /// </summary>
        private void Tabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == Tabs)
            {
                (DataContext as MainViewModel)?.TabSelectionChangedCommand.Execute(Tabs.SelectedIndex);
            }
        }
        #endregion

        #region Удаление строк
        /// <summary>
        /// Delete on a selected row (not in an edited cell): the grid removes the rows itself, and
        /// the command in its Tag deletes each stored one from the database.
        /// </summary>
        private void Rows_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DataGrid grid = (DataGrid)sender;
            if (e.Key != Key.Delete || !(e.OriginalSource is DataGridCell)) return;

            ICommand delete = (ICommand)grid.Tag;
            foreach (object row in grid.SelectedItems.Cast<object>().ToList())
            {
                delete.Execute(row);
            }
        }
        #endregion

        #region Перетаскивание оценок
        private void Grades_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DataGridCell cell = FindParent<DataGridCell>(e.OriginalSource as DependencyObject);
            _dragFrom  = cell != null && !cell.IsEditing ? GradeRowIndex(cell) : -1;
            _dragStart = e.GetPosition(null);
        }

        private void Grades_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Vector moved = e.GetPosition(null) - _dragStart;
            if (_dragFrom < 0 || e.LeftButton != MouseButtonState.Pressed
                || (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)) return;

            int from  = _dragFrom;
            _dragFrom = -1;
            DragDrop.DoDragDrop(GradesGrid, from, DragDropEffects.Move);
        }

        /// <summary>
        /// Dropping a grade row onto another grade row swaps their names in MainViewModel.
        /// </summary>
        private void Grades_Drop(object sender, DragEventArgs e)
        {
            int to = GradeRowIndex(e.OriginalSource as DependencyObject);
            if (to < 0 || !e.Data.GetDataPresent(typeof(int))) return;

            int from = (int)e.Data.GetData(typeof(int));
            Messenger.Default.Send(new GradesDragDropMessageCommunicator { Pos = new PosDragDrop(from, to) });
        }

        // Индекс строки Dipl.Grades под элементом, -1 для строки новой записи или вне строк
        private static int GradeRowIndex(DependencyObject source)
        {
            DataGridRow row = FindParent<DataGridRow>(source);
            return row != null && row.Item is Grade ? row.GetIndex() : -1;
        }

        private static T FindParent<T>(DependencyObject obj) where T : DependencyObject
        {
            while (obj != null && !(obj is T))
            {
                obj = obj is Visual ? VisualTreeHelper.GetParent(obj) : LogicalTreeHelper.GetParent(obj);
            }
            return (T)obj;
        }
        #endregion
    }
}
