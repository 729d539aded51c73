using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using CommonServiceLocator;
using Diploma.Model;
using Diploma.ViewModel;

namespace Diploma
{
    /// <summary>
    /// One page of a diploma, laid out on an A4 page at the offsets and in the fonts of the
    /// settings, for printing onto a printed form or for a check on screen. The page numbers are
    /// the main window's tabs.
    /// </summary>
    public class DocPDF
    {
        #region Поля
        // точек WPF (1/96 дюйма) в миллиметре
        private const double PxPerMm = 96.0 / 25.4;

        private readonly Diplom _dipl;
        private readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();
        private readonly IDataService _serviceProxy = ServiceLocator.Current.GetInstance<IDataService>();
        #endregion

        #region Конструктор
        public DocPDF(Diplom dipl)
        {
            _dipl = dipl;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Prints the page after the user confirms the print dialog.
        /// </summary>
        public void Print(int page)
        {
            PrintDialog dlg = new PrintDialog();
            if (dlg.ShowDialog() == true)
            {
                dlg.PrintDocument(Build(page).DocumentPaginator, "Диплом " + _dipl.D1);
            }
        }

        /// <summary>
        /// Shows the page in a window, so that the placement can be checked before printing.
        /// </summary>
        public void Check(int page)
        {
            Window wnd = new Window
            {
                Title   = "Проверка: страница " + page + ", " + _dipl.D1,
                Content = new DocumentViewer { Document = Build(page) },
                Owner   = Application.Current.MainWindow
            };
            wnd.ShowDialog();
        }

        /// <summary>
        /// A FixedDocument of one A4 page with the block of the asked page at its offsets.
        /// </summary>
        private FixedDocument Build(int page)
        {
            StackPanel block = new StackPanel();
            int left, top;
            switch (page)
            {
                case 0:
                    left = _settings.DLeft; top = _settings.DTop;
                    AddLine(block, _settings.Caption, _settings.FntTitle, _settings.FntTitleSize);
                    AddLine(block, _dipl.D1, _settings.FntFIO, _settings.FntFIOSize);
                    foreach (string s in new[] { _dipl.D2, Date(_dipl.D3), _dipl.D4, _dipl.D5, Date(_dipl.D6), _dipl.D7, _dipl.D8, _dipl.D9 })
                    {
                        AddLine(block, s, _settings.FntData, _settings.FntDataSize);
                    }
                    break;
                case 1:
                    left = _settings.TbLeft; top = _settings.TbTop;
                    AddGrades(block, 0, _settings.MaxGradesTable);
                    break;
                case 2:
                    left = _settings.FLeft; top = _settings.FTop;
                    foreach (string s in new[] { _dipl.F0, _dipl.F1, _dipl.F2 })
                    {
                        AddLine(block, s, _settings.FntText, _settings.FntTextSize);
                    }
                    AddLine(block, Date(_dipl.F8), _settings.FntData, _settings.FntDataSize);
                    break;
                case 3:
                    left = _settings.BLeft; top = _settings.BTop;
                    foreach (string s in new[] { _dipl.F9, _dipl.F10, _dipl.F11, _dipl.F16, _dipl.F17, _dipl.F18 })
                    {
                        AddLine(block, s, _settings.FntText, _settings.FntTextSize);
                    }
                    ObservableCollection<CourseName> names = _serviceProxy.GetCourseNames();
                    foreach (Course co in _dipl.Courses)
                    {
                        AddRow(block, names.FirstOrDefault(n => n.Id == co.NameId)?.Name, Mark(co.MarkId));
                    }
                    foreach (EducationPractice edup in _dipl.EducationPractices)
                    {
                        AddRow(block, edup.Activity, edup.Fund, edup.Place);
                    }
                    foreach (Internship ip in _dipl.Internships)
                    {
                        AddRow(block, ip.Activity, ip.Fund, ip.Place);
                    }
                    break;
                default:
                    left = _settings.TbLeft; top = _settings.TbTop;
                    AddGrades(block, _settings.MaxGradesTable, int.MaxValue);
                    break;
            }

            FixedPage fp = new FixedPage { Width = 210 * PxPerMm, Height = 297 * PxPerMm };
            FixedPage.SetLeft(block, left * PxPerMm);
            FixedPage.SetTop(block, top * PxPerMm);
            fp.Children.Add(block);

            PageContent pc = new PageContent();
            ((IAddChild)pc).AddChild(fp);
            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(fp.Width, fp.Height);
            doc.Pages.Add(pc);
            return doc;
        }

        /// <summary>
        /// Grades from index first up to, not including, last: number, subject, hours and mark.
        /// </summary>
        private void AddGrades(StackPanel block, int first, int last)
        {
            for (int i = first; i < Math.Min(last, _dipl.Grades.Count); i++)
            {
                Grade gr = _dipl.Grades[i];
                AddRow(block, (i + 1).ToString(), _serviceProxy.GetGradeNameById(gr.NameId), gr.NbHours, Mark(gr.MarkId));
            }
        }

        // Пустое поле не печатается
        private static void AddLine(StackPanel block, string text, FontFamily font, double size)
        {
            if (string.IsNullOrEmpty(text)) return;
            block.Children.Add(new TextBlock { Text = text, FontFamily = font, FontSize = size, TextWrapping = TextWrapping.Wrap, MaxWidth = 180 * PxPerMm });
        }

        /// <summary>
        /// One row of cells side by side in the text font: the first cell of four is a narrow
        /// number column, the widest cell is the name.
        /// </summary>
        private void AddRow(StackPanel block, params string[] cells)
        {
            double[] widths = cells.Length == 4 ? new[] { 10.0, 110.0, 20.0, 40.0 }
                            : cells.Length == 3 ? new[] { 70.0, 55.0, 55.0 }
                            : new[] { 140.0, 40.0 };
            StackPanel row = new StackPanel { Orientation = Orientation.Horizontal };
            for (int i = 0; i < cells.Length; i++)
            {
                row.Children.Add(new TextBlock { Text = cells[i] ?? "", Width = widths[i] * PxPerMm, FontFamily = _settings.FntText, FontSize = _settings.FntTextSize, TextWrapping = TextWrapping.Wrap });
            }
            block.Children.Add(row);
        }

        private static string Date(DateTime? date)
        {
            return date?.ToString("dd.MM.yyyy");
        }

        // Название оценки из MarkType, для неизвестного значения пусто
        private static string Mark(int markId)
        {
            return Enum.GetName(typeof(MarkType), markId);
        }
        #endregion
    }
}
