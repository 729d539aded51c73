/*
 * Backs the main diploma window: it holds the diploma list, the diploma open for editing and the
 * grades that go past the table limit, and turns UI commands into calls on the injected data
 * service. The constructor upgrades saved settings, creates an empty diploma, wires every command
 * and registers three messenger handlers. Opening a diploma arrives as a message that replaces
 * Dipl and rebuilds AddGrades. Saving and deleting both end in NewDiplom, which starts an unsaved
 * copy of the current diploma. Print and Check depend on the tab index stored by SetCurrentTab and
 * on the flag set by SetAddGrades.
 */
using Diploma.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using QRCoder;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;


namespace Diploma.ViewModel
{
  public class MainViewModel : ViewModelBase
  {
    #region Поля

    /// <summary>
    /// Index of the selected tab, written by SetCurrentTab; Print and Check pass it on to DocPDF.
    /// </summary>
    private int _CurrentTab = 0;
    private int _OldTab     = 0;

    // подтверждение дополнительных оценок
    private bool _flagIsAdd4 = false;

    private IDataService _serviceProxy;     // интерфейс для работы с базой данных
    /// <summary>
    /// Backing field for CurrentViewModel; its setter raises a change only when the reference
    /// actually differs.
    /// </summary>
    private ViewModelBase _currentViewModel;
    /// <summary>
    /// List shown to the user: refilled by GetDiploms and SearchDiplom, and appended to when
    /// SaveDiplom creates a record.
    /// </summary>
    private ObservableCollection<Diplom>  _Diploms;

    private GradeName _GradeNameObj;

    // Текущие Диплом, Грейд для ввода и показа
    private Diplom _Dipl;
    private Grade  _Grad;

    /// <summary>
    /// Search prefix; SearchDiplom matches it against the start of each diploma's D4.
    /// </summary>
    private string _DiplomFio;

    // дополнительные оценки
    private ObservableCollection<AddGrade> _addGrades;
    #endregion

    #region Свойства
    public ObservableCollection<Diplom> Diploms
    {
      get { return _Diploms; }
      set { _Diploms = value; RaisePropertyChanged("Diploms"); }
    }
    public GradeName GradeNameObj
    {
      get { return _GradeNameObj; }
      set { _GradeNameObj = value; RaisePropertyChanged("GradeNameObj"); }
    }
    public Diplom Dipl
    {
      get { return _Dipl; }
      set { _Dipl = value; RaisePropertyChanged("Dipl"); }
    }
    public Grade Grad
    {
      get { return _Grad; }
      set { _Grad = value; RaisePropertyChanged("Grad"); }
    }
    public string DiplomFio
    {
      get { return _DiplomFio; }
      set { _DiplomFio = value; RaisePropertyChanged("DiplomFio"); }
    }
    public ObservableCollection<AddGrade> AddGrades
    {
      get { return _addGrades; }
      set { _addGrades = value; RaisePropertyChanged("AddGrades"); }
    }
    #endregion

    #region Команды

    public RelayCommand ReadAllCommand      { get; set; }
    public RelayCommand<Diplom> SaveCommand { get; set; }
    public RelayCommand<Diplom>DeleteCommand { get; set; }
    public RelayCommand<object>DeleteCourseCommand { get; set; }
    public RelayCommand<object> DeleteGradeCommand { get; set; }
    public RelayCommand<object> DeleteEducationPracticeCommand { get; set; }
    public RelayCommand<object> DeleteInternshipCommand { get; set; }
    public RelayCommand NewCommand          { get; set; }
    public RelayCommand SearchCommand       { get; set; }
    public RelayCommand<Diplom> SendDiplomCommand { get; set; }
    public RelayCommand SendServiceCommand  { get; set; }
    public RelayCommand HelpCommand         { get; set; }
    public RelayCommand ParamsCommand       { get; set; }
    public RelayCommand PrintCommand        { get; set; }
    public RelayCommand CheckCommand        { get; set; }
    /// <summary>
    /// The parameter is expected to be a boxed int, because SetCurrentTab unboxes it directly.
    /// </summary>
    public ICommand TabSelectionChangedCommand {get; set;}

    #endregion
    public MainViewModel(IDataService servPxy)
    {
      // Обновление настроек после запуска
      if ( Properties.Settings.Default.UpgradeRequired )
      {
        // Upgrade brings values forward from a previous settings version; the flag is then cleared
        // and saved, so this runs once per upgrade.
        Properties.Settings.Default.Upgrade();
        Properties.Settings.Default.UpgradeRequired = false;
        Properties.Settings.Default.Save();
      }
      _serviceProxy = servPxy;            // присвой предка
      // Иницилизация элементов VM
      Diploms        = new ObservableCollection<Diplom>();
      // Fresh diploma whose D3, D6 and F8 start at the current date and time.
      Dipl           = new Diplom();
      Dipl.D3        = DateTime.Now;
      Dipl.D6        = DateTime.Now;
      Dipl.F8        = DateTime.Now;

      // Иницилизация команд
      ReadAllCommand = new RelayCommand(GetDiploms);
      // The can-execute check reads the current Dipl, not the command argument.
      SaveCommand    = new RelayCommand<Diplom>(obj => SaveDiplom(obj), obj => CanSaveDiplom(obj));
      DeleteCommand  = new RelayCommand<Diplom>(obj => DeleteDiplom(obj), obj => CanDeleteDiplom(obj));

      DeleteCourseCommand = new RelayCommand<object>(obj => DeleteCourse(obj));
      DeleteGradeCommand  = new RelayCommand<object>(obj => DeleteGrade(obj));
      DeleteEducationPracticeCommand = new RelayCommand<object>(obj => DeleteEducationPractice(obj));
      DeleteInternshipCommand        = new RelayCommand<object>(obj => DeleteInternship(obj));

      // New and Delete are enabled only once the current diploma has a stored Id, that is, a
      // non-zero one.
      NewCommand     = new RelayCommand(NewDiplom, CanNewDiplom);
      SearchCommand  = new RelayCommand(SearchDiplom);
      HelpCommand    = new RelayCommand(Help);
      ParamsCommand  = new RelayCommand(Params);
      PrintCommand   = new RelayCommand(Print);
      CheckCommand   = new RelayCommand(Check);
      SendDiplomCommand  = new RelayCommand<Diplom>(obj => SendDiplom(obj));
      SendServiceCommand = new RelayCommand(SendService);

      TabSelectionChangedCommand = new RelayCommand<object>(SetCurrentTab);
      // Dipl is already set here, so each Receive method passes its null check and registers its
      // handler.
      ReceiveDiplom();
      ReceiveGrades();
      ReceiveGradeNameInformChange();
    }
    private void SetCurrentTab(object parameter)
    {
      _OldTab      = _CurrentTab;
      // A null or non-int parameter makes this cast throw.
      _CurrentTab  = (int)parameter;
    }

    /// <summary>
    /// Grades at positions MaxGradesTable and later become AddGrade rows, each with its name looked
    /// up through the service. For example, a limit of 30 with 33 grades yields rows for indexes 30
    /// to 32 and sets the flag. With 30 or fewer grades the list is empty and the flag stays false.
    /// </summary>
    private void SetAddGrades()
    {
      _flagIsAdd4 = false; 

      // показать если есть оценки
      int maxCount = SettingsModelBuilder.GetNewSettings().MaxGradesTable;
      AddGrades     = new ObservableCollection<AddGrade>();
      if ( Dipl.Grades != null && Dipl.Grades.Count > maxCount)
      {
        for (int i = maxCount; i < Dipl.Grades.Count; i++)
        {
          AddGrade addGrade = new AddGrade();
          addGrade.MarkId   = Dipl.Grades[i].MarkId;
          addGrade.NbHours  = Dipl.Grades[i].NbHours;
          addGrade.Name     = _serviceProxy.GetGradeNameById(Dipl.Grades[i].NameId);
          AddGrades.Add(addGrade);
        }
      }

      // уставновка флага если есть оценки
      if (AddGrades.Count != 0)
      {
        _flagIsAdd4 = true;
      }
      RaisePropertyChanged("AddGrades");
    }

    #region Функции исполнения команд
    private bool CanSaveDiplom(Diplom arg)      // кнопка Запись ( Корректировка )
    {
      // Requires D1, D2, D4 and D9 to be non-empty.
      return ( !string.IsNullOrEmpty(Dipl.D1) && !string.IsNullOrEmpty(Dipl.D2)  && !string.IsNullOrEmpty(Dipl.D4) && !string.IsNullOrEmpty(Dipl.D9));
    }

    // команда Инициализация записи после записи создание новой записи
    private bool CanNewDiplom()         
    {
      return (Dipl.Id != 0);
    }

    /// <summary>
    /// Copies the detail collections into lists before Dipl is replaced, then adds fresh rows with
    /// Id 0 to the new diploma, so a later save inserts new records rather than updating the old
    /// ones. Only D1, D3, D5 to D9 (except D4), F2, F9 and F10 carry over; F11 is blanked, and D2,
    /// D4 and F8 keep Diplom's defaults.
    /// </summary>
    private void NewDiplom()
    {
      #region Расчет деталей
      List<Grade> GradeList = new List<Grade>();
      foreach (Grade gr in Dipl.Grades)
      {
        GradeList.Add(gr);
      }

      List<Course> CourseList = new List<Course>();
      foreach (Course co in Dipl.Courses)
      {
        CourseList.Add(co);
      }
      List<EducationPractice> EducationPracticeList = new List<EducationPractice>();
      foreach (EducationPractice edup in Dipl.EducationPractices)
      {
        EducationPracticeList.Add(edup);
      }

      List<Internship> InternshipList = new List<Internship>();
      foreach (Internship ip in Dipl.Internships)
      {
        InternshipList.Add(ip);
      }
      #endregion

      Diplom newDipl = new Diplom {D1  = Dipl.D1,  D3  = Dipl.D3,  D5   = Dipl.D5,  D6  = Dipl.D6,  F11 = "", D7  = Dipl.D7,  D8  = Dipl.D8,  D9  = Dipl.D9,  F2  = Dipl.F2,  F9  = Dipl.F9,  F10 = Dipl.F10,  Id  = 0 };
      // The new diploma's collections receive Add calls directly below, so Diplom must create them
      // non-null.
      Dipl        = newDipl;

      #region Инициализация деталей
      foreach (Grade gr in GradeList)
      {
        newDipl.Grades.Add(new Grade { Id = 0, NameId = gr.NameId, NbHours = gr.NbHours, MarkId = gr.MarkId });
      }
      foreach (Course co in CourseList)
      {
        newDipl.Courses.Add(new Course { Id = 0, NameId = co.NameId, MarkId = co.MarkId });
      }
      foreach (EducationPractice edup in EducationPracticeList)
      {
        newDipl.EducationPractices.Add(new EducationPractice { Id = 0, Activity = edup.Activity, Fund = edup.Fund, Place = edup.Place });
      }
      foreach (Internship ip in InternshipList)
      {
        newDipl.Internships.Add(new Internship { Id = 0, Activity = ip.Activity, Fund = ip.Fund, Place = ip.Place });
      }


      #endregion
    }

    private bool CanDeleteDiplom(Diplom arg)    // кнопка Удаления  ( доступна если есть открытый диплом с данными )
    {
      return (Dipl.Id != 0);
    }
    /// <summary>
    /// Asks for confirmation first. The service is called only for a stored diploma. Afterwards
    /// NewDiplom leaves an unsaved copy of the deleted diploma's fields on the form.
    /// </summary>
    private void DeleteDiplom(Diplom obj)
    {
      if (MessageBox.Show("Удалить?", "Потверждение", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
      { return; }

      if (obj.Id != 0) // если существует
      {
        _serviceProxy.DeleteDiplom(obj);
        Diploms.Remove(Dipl);
      }
      NewDiplom();
    }

    /// <summary>
    /// Each detail delete removes only the database row, and only when the row was stored (Id
    /// non-zero). The item is not removed from the diploma's collection here.
    /// </summary>
    private void DeleteCourse(object obj)
    {
      if ( obj is Course co && co.Id != 0 )
      {
        _serviceProxy.DeleteCourse(co);
      }
    }

    private void DeleteGrade(object obj)
    {
      if (obj is Grade grd && grd.Id != 0)
      {
        _serviceProxy.DeleteGrade(grd);
      }
    }

    private void DeleteEducationPractice(object obj)
    {
      if (obj is EducationPractice edup && edup.Id != 0)
      {
        _serviceProxy.DeleteEducationPractice(edup);
      }
    }

    private void DeleteInternship(object obj)
    {
      if (obj is Internship ip && ip.Id != 0)
      {
        _serviceProxy.DeleteInternship(ip);
      }
    }

    private void Help()
    {
      try
      {
        // Any exception from building or showing the help dialog is swallowed without notice.
        Dialog dialog   = new Dialog(typeof(SubHelpViewModel));
        dialog.ShowDialog();
      }
      catch (Exception)
      {
      }
    }

    // вызов диалогового окна параметров
    private void Params()  
    {
      // Unlike Help, exceptions here are not caught.
      Dialog dialog = new Dialog(typeof(ParamsViewModel));
      dialog.ShowDialog();
    }

    private void Print()
    {
      // On tab 4 with no grades beyond the table limit, page 1 is printed instead. For example,
      // tab 4 with 30 grades and a limit of 30 gives Print(1); with 33 grades it gives Print(4).
      if ( !_flagIsAdd4 && _CurrentTab==4 ) { DocPDF dp = new DocPDF(Dipl); dp.Print(1); }
      else                                  { DocPDF dp = new DocPDF(Dipl); dp.Print(_CurrentTab); }
    }
    private void Check()
    {
      // Same tab rule as Print, applied to the check output.
      if (!_flagIsAdd4 && _CurrentTab == 4) { DocPDF dp = new DocPDF(Dipl); dp.Check(1); }
      else                                  { DocPDF dp = new DocPDF(Dipl); dp.Check(_CurrentTab); }
    }
    #endregion

    #region Загрузка

    public ViewModelBase CurrentViewModel
    {
      get {return _currentViewModel;}
      set
      {
        if (_currentViewModel == value) {return;}
        _currentViewModel = value;
        RaisePropertyChanged("CurrentViewModel");
      }
    }

    private void GetDiploms()   // Кнопка чтения списка.
    {
      // The wait cursor object is disposed when the block exits, even if the service throws.
      using (new WpfWaitCursor())  // курсор ожидания на время загрузки
      {
        // Clearing and refilling in place keeps the same collection instance bound to the view.
        Diploms.Clear();
        foreach (var a in _serviceProxy.GetDiploms())
        {
          Diploms.Add(a);
        }
      }
    }
    #endregion

    #region Загрузка(с) / Запись(в) / удаление диплома   #  Открыть диплом, запись новый, запись изменения

    /// <summary>
    /// A diploma with Id 0 is created, and the service's returned Id is stored on it. A returned 0
    /// means it is not added to the list. Any other diploma is updated. Either way NewDiplom then
    /// starts an unsaved copy, so the form keeps its values for the next entry.
    /// </summary>
    private void SaveDiplom(Diplom dpl)  
    {     
      if (dpl.Id == 0)    // если свежий новое диплом , то попробуем добавить ( создать ) 
      {
        dpl.Id = _serviceProxy.CreateDiplom(dpl);   
        if ( dpl.Id != 0) { Diploms.Add(Dipl);}  
      }
      else _serviceProxy.UpdateDiplom(dpl);         // если обновление то обновляем

      NewDiplom();           // и стартуем сначала
      RaisePropertyChanged("Dipl");
    }
    private void SearchDiplom()
    {
      // Loads every diploma from the service and filters in memory. A null DiplomFio becomes an
      // empty prefix, which matches every diploma whose D4 is non-null. StartsWith is
      // case-sensitive, so the prefix "Iv" finds "Ivanov" but not "ivanov".
      Diploms.Clear();
      string prefix = DiplomFio ?? "";
      var result = _serviceProxy.GetDiploms().Where(e => e.D4 != null && e.D4.StartsWith(prefix));
      foreach (var a in result)
      {
        Diploms.Add(a);
      }
    }
    #endregion

    #region Открыть форму
    /// <summary>
    /// Broadcasts the diploma; this view model's own ReceiveDiplom handler also receives it and
    /// makes it current.
    /// </summary>
    private void SendDiplom( Diplom dpl )
    {
      if (dpl != null)
      {
        Messenger.Default.Send(new MessageInfrastructure.DiplomMessageCommunicator { Dpl = dpl });
      }
    }
    /// <summary>
    /// Hands the data service to whatever recipient registered for DialogMessageCommunicator.
    /// </summary>
    private void SendService()                      // signal sender
    {
      if (_serviceProxy != null)
      {
        Messenger.Default.Send(new MessageInfrastructure.DialogMessageCommunicator { Proxy = _serviceProxy });
      }
    }
    #endregion
    #region Прием сообщений

    /// <summary>
    /// The received diploma becomes Dipl as sent, and AddGrades is rebuilt from its grades.
    /// </summary>
    private void ReceiveDiplom()
    {
      if (Dipl != null)
      {
        Messenger.Default.Register<MessageInfrastructure.DiplomMessageCommunicator>(this, (dpl) =>
        {
          Dipl = dpl.Dpl;
          SetAddGrades();
        });
      }
    }
    private void ReceiveGrades()
    {
      if (Dipl != null)
      {
        Messenger.Default.Register<MessageInfrastructure.GradesDragDropMessageCommunicator>(this, (drd) =>
        {
          ChangePos(drd.Pos);
        });
      }
    }

    /// <summary>
    /// Swaps only NameId between the two positions; hours and marks stay where they were. For
    /// example, NameIds A, B, C with prev 0 and current 2 become C, B, A. The collection is cleared
    /// and refilled so that bound views see the new order.
    /// </summary>
    private void ChangePos(PosDragDrop pos)
    {
      Grade[] arr = new Grade[Dipl.Grades.Count];
      Dipl.Grades.CopyTo(arr, 0);
      Dipl.Grades.Clear(); 

      int prev    = pos.prev_Position;
      int current = pos.current_Position;
      int prevNameId      = arr[prev].NameId;
      arr[prev].NameId    = arr[current].NameId;
      arr[current].NameId = prevNameId;
      foreach (Grade gr in arr)
      {
        Dipl.Grades.Add(gr);
      }
    }
    /// <summary>
    /// Rebuilding AddGrades looks up each extra grade's name again after a grade name has changed.
    /// </summary>
    private void ReceiveGradeNameInformChange()
    {
      if (Dipl != null)
      {
        Messenger.Default.Register<MessageInfrastructure.ChangeGradeNameMessageCommunicator>(this, (cgn) =>
        {
          SetAddGrades();
        });
      }
    }
    #endregion
  }
}
