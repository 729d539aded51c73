/*
 * Backs the parameters screen. Layout offsets, font sizes, font families and the grade-table limit
 * are bound properties that write straight into one settings object, raising notification only
 * when the value differs. The same view model edits stored grade names and course names through an
 * IDataService proxy. That proxy starts as a local DataService and is replaced whenever a
 * DialogMessageCommunicator arrives. Edits to either list set a flag. OK saves the settings,
 * broadcasts a change message per flagged list, then requests the switch to the main view. Cancel
 * only requests the switch.
 */
using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;

using System.Windows.Documents;
using System.Windows.Xps.Packaging;

using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Diploma.MessageInfrastructure;

using Diploma.Model;
using System.Collections.Generic;
using System.Windows.Media;


namespace Diploma.ViewModel
{
    public class ParamsViewModel : ViewModelBase
    {

        /// <summary>
        /// Every setting property below reads and writes this one object; Save is called only from
        /// OkExecute.
        /// </summary>
        private readonly ISettingsModel _settings = SettingsModelBuilder.GetNewSettings();

        /// <summary>
        /// Both name lists are filled in place by Clear and Add, so bindings keep the same
        /// collection instance; the setter notifies only when a whole new collection is assigned.
        /// </summary>
        private ObservableCollection<CourseName> _CourseNames;
        public ObservableCollection<CourseName> CourseNames
        {
            get { return _CourseNames; }
            set { _CourseNames = value; RaisePropertyChanged("CourseNames"); }
        }

        /// <summary>
        /// The current course name; NewCourseName keeps it non-null, which the delete command's
        /// CanExecute relies on when it reads Id.
        /// </summary>
        private CourseName _CourseNameObj;
        public CourseName CourseNameObj
        {
            get { return _CourseNameObj; }
            set { _CourseNameObj = value; RaisePropertyChanged("CourseNameObj"); }
        }

        private ObservableCollection<GradeName> _GradeNames;
        public ObservableCollection<GradeName> GradeNames
        {
            get { return _GradeNames; }
            set { _GradeNames = value; RaisePropertyChanged("GradeNames"); }
        }


        /// <summary>
        /// The current grade name, kept non-null by NewGradeName for the same reason as
        /// CourseNameObj.
        /// </summary>
        private GradeName _GradeNameObj;
        public GradeName GradeNameObj
        {
            get { return _GradeNameObj; }
            set { _GradeNameObj = value; RaisePropertyChanged("GradeNameObj"); }
        }


        /// <summary>
        /// Text for the next grade name; null disables the add command, and AddGradeName sets it
        /// back to null after each add.
        /// </summary>
        private string _NewGradeNameString;
        public string NewGradeNameString
        {
            get { return _NewGradeNameString; }
            set { _NewGradeNameString = value; RaisePropertyChanged("NewGradeNameString"); }
        }

        private string _NewCourseNameString;
        public string NewCourseNameString
        {
            get { return _NewCourseNameString; }
            set { _NewCourseNameString = value; RaisePropertyChanged("NewCourseNameString"); }
        }
        
        /// <summary>
        /// All database calls go through this service, and ReceiveDataService can replace it at any
        /// time.
        /// </summary>
        private IDataService _serviceProxy;
        public IDataService Proxy
        {
            get { return _serviceProxy; }
            set { _serviceProxy = value; RaisePropertyChanged("Proxy"); }
        }

        /// <summary>
        /// Set to true when a list is edited, or when MaxGradesTable changes for grades; only
        /// OkExecute reads them, and nothing here sets them back to false after construction.
        /// </summary>
        private bool ChangeCourseName, ChangeGradeName;

        public ICommand OK { get; private set; }
        public ICommand Cancel { get; private set; }
        public ICommand SelectFontCommand { get; private set; }
        public ICommand Settings { get; private set; }
        public ICommand ComboSelectionChangedCommand { get; private set; }

        public ICommand AddGradeNameCommand { get; private set; }
        public ICommand DeleteGradeNameCommand { get; private set; }
        public RelayCommand<GradeName> SendGradeNameCommand { get; set; }
        public RelayCommand<bool> SendGradeNameInformCommand { get; set; }
        public RelayCommand<bool> SendCourseNameInformCommand { get; set; }
        public RelayCommand ReadGradeNamesCommand { get; set; }

        public ICommand AddCourseNameCommand { get; private set; }
        public ICommand DeleteCourseNameCommand { get; private set; }
        public RelayCommand<CourseName> SendCourseNameCommand { get; set; }
        public RelayCommand ReadCourseNamesCommand { get; set; }

        /// <summary>
        /// Saves first, then sends one change message per flagged list, and only then the switch
        /// request, so listeners get the change notices before the view changes.
        /// </summary>
        private void OkExecute()
        {
            _settings.Save();

            if (ChangeGradeName) SendGradeNameInformChange(true);
            if (ChangeCourseName) SendCourseNameInformChange(true);

            Messenger.Default.Send(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });
        }
        /// <summary>
        /// OK is enabled only while the settings object reports Modified.
        /// </summary>
        private bool CanOkExecute()
        {
            return _settings.Modified;
        }

        /// <summary>
        /// Builds an unsaved GradeName with Id 0 from the current text and selects it; Id 0 marks a
        /// name not in the database, so the delete command stays off for it.
        /// </summary>
        private void NewGradeName()
        {
            GradeName grs = new GradeName();
            grs.Id = 0;
            grs.Name = NewGradeNameString;

            GradeNameObj = grs;
        }

        private void NewCourseName()
        {
            CourseName crs = new CourseName();
            crs.Id = 0;
            crs.Name = NewCourseNameString;

            CourseNameObj = crs;
        }

        /// <summary>
        /// The new name becomes the selection before saving. CreateGradeName returns the new key,
        /// or 0 if the save failed, and only a nonzero Id adds it to the list. Example: a save
        /// yielding Id 7 adds one row, leaves that row selected and enables Delete. Either way the
        /// text is cleared and the grade flag is set.
        /// </summary>
        private void AddGradeName()
        {
            GradeName grs = new GradeName();
            grs.Id = 0;
            grs.Name = NewGradeNameString;
            GradeNameObj = grs;

            grs.Id = Proxy.CreateGradeName(grs);

            if (grs.Id != 0) GradeNames.Add(GradeNameObj);

            NewGradeNameString = null;
            ChangeGradeName = true;            
        }


        /// <summary>
        /// Only null disables adding; an empty string still enables it.
        /// </summary>
        private bool CanAddGradeName()
        {
            if (NewGradeNameString != null) return true;
            else return false;
        }

        /// <summary>
        /// Same steps as AddGradeName for course names; after a successful save the selection holds
        /// the stored row, so Delete becomes available.
        /// </summary>
        private void AddCourseName()
        {
            CourseName crs = new CourseName();
            crs.Id = 0;
            crs.Name = NewCourseNameString;
            CourseNameObj = crs;

            // CreateCourseName returns 0 when saving fails, and then the name is left out of the list.
            crs.Id = Proxy.CreateCourseName(crs);

            if (crs.Id != 0) CourseNames.Add(CourseNameObj);

            NewCourseNameString = null;
            ChangeCourseName = true;
        }


        private bool CanAddCourseName()
        {
            if (NewCourseNameString != null) return true;
            else return false;
        }


        /// <summary>
        /// Works on CourseNameObj, the current selection. A name with Id 0 was never stored, so
        /// only the list entry is removed; otherwise the database row is deleted first, and an
        /// exception there leaves the list and selection as they were. The selection then becomes a
        /// fresh unsaved name, which turns Delete off again.
        /// </summary>
        private void DeleteCourseName(CourseName obj)
        {
            if (CourseNameObj.Id != 0)
            {
                _serviceProxy.DeleteCourseName(CourseNameObj);
            }

            CourseNames.Remove(CourseNameObj);
            NewCourseName();
            ChangeCourseName = true;
        }
        /// <summary>
        /// Reads CourseNameObj.Id directly, so CourseNameObj must be non-null whenever the command
        /// is queried.
        /// </summary>
        private bool CanDeleteCourseName(CourseName obj)
        {
            return CourseNameObj.Id != 0;
        }


        /// <summary>
        /// Mirror of DeleteCourseName for grade names, with the same Id 0 rule and reset of the
        /// selection.
        /// </summary>
        private void DeleteGradeName(GradeName obj)
        {
            if (GradeNameObj.Id != 0)
            {
                _serviceProxy.DeleteGradeName(GradeNameObj);
            }

            GradeNames.Remove(GradeNameObj);
            NewGradeName();
            ChangeGradeName = true;
        }
        private bool CanDeleteGradeName(GradeName obj)
        {
            return GradeNameObj.Id != 0;
        }

        /// <summary>
        /// Sends only the switch request: there is no Save and no change message, though values the
        /// setters already wrote into the settings object stay there.
        /// </summary>
        private void CancelExecute()
        {
            Messenger.Default.Send(new SimpleMessage { Type = SimpleMessage.MessageType.SwitchToMain });
        }

        /// <summary>
        /// Every setting property below follows this pattern. An equal value returns early, so no
        /// notification is raised. Otherwise the value goes into the settings object and the
        /// property is announced. Example: DTop from 10 to 10 does nothing; from 10 to 12 writes 12
        /// and raises "DTop".
        /// </summary>
        public string Caption
        {
            get { return _settings.Caption; }
            set
            {
                if (_settings.Caption == value)
                {
                    return;
                }
                else
                {
                    _settings.Caption = value;
                    RaisePropertyChanged("Caption");
                }
            }
        }

        public int DTop
        {
            get { return _settings.DTop; }
            set
            {
                if (_settings.DTop == value)
                {
                    return;
                }
                else
                {
                    _settings.DTop = value;
                    RaisePropertyChanged("DTop");
                }
            }
        }

        public int DLeft
        {
            get { return _settings.DLeft; }
            set
            {
                if (_settings.DLeft == value)
                {
                    return;
                }
                else
                {
                    _settings.DLeft = value;
                    RaisePropertyChanged("DLeft");
                }
            }
        }


        public int TbTop
        {
            get { return _settings.TbTop; }
            set
            {
                if (_settings.TbTop == value)
                {
                    return;
                }
                else
                {
                    _settings.TbTop = value;
                    RaisePropertyChanged("TbTop");
                }
            }
        }

        public int TbLeft
        {
            get { return _settings.TbLeft; }
            set
            {
                if (_settings.TbLeft == value)
                {
                    return;
                }
                else
                {
                    _settings.TbLeft = value;
                    RaisePropertyChanged("TbLeft");
                }
            }
        }


        public int FTop
        {
            get { return _settings.FTop; }
            set
            {
                if (_settings.FTop == value)
                {
                    return;
                }
                else
                {
                    _settings.FTop = value;
                    RaisePropertyChanged("FTop");
                }
            }
        }

        public int FLeft
        {
            get { return _settings.FLeft; }
            set
            {
                if (_settings.FLeft == value)
                {
                    return;
                }
                else
                {
                    _settings.FLeft = value;
                    RaisePropertyChanged("FLeft");
                }
            }
        }


        public int BTop
        {
            get { return _settings.BTop; }
            set
            {
                if (_settings.BTop == value)
                {
                    return;
                }
                else
                {
                    _settings.BTop = value;
                    RaisePropertyChanged("BTop");
                }
            }
        }

        public int BLeft
        {
            get { return _settings.BLeft; }
            set
            {
                if (_settings.BLeft == value)
                {
                    return;
                }
                else
                {
                    _settings.BLeft = value;
                    RaisePropertyChanged("BLeft");
                }
            }
        }

        /// <summary>
        /// The double sizes are compared exactly, so 12 and 12.000001 count as a change.
        /// </summary>
        public double FntTitleSize
        {
            get { return _settings.FntTitleSize; }
            set
            {
                if (_settings.FntTitleSize == value)
                {
                    return;
                }
                else
                {
                    _settings.FntTitleSize = value;
                    RaisePropertyChanged("FntTitleSize");
                }
            }
        }


        public double FntTextSize
        {
            get { return _settings.FntTextSize; }
            set
            {
                if (_settings.FntTextSize == value)
                {
                    return;
                }
                else
                {
                    _settings.FntTextSize = value;
                    RaisePropertyChanged("FntTextSize");
                }
            }
        }

        public double FntDataSize
        {
            get { return _settings.FntDataSize; }
            set
            {
                if (_settings.FntDataSize == value)
                {
                    return;
                }
                else
                {
                    _settings.FntDataSize = value;
                    RaisePropertyChanged("FntDataSize");
                }
            }
        }

        public double FntFIOSize
        {
            get { return _settings.FntFIOSize; }
            set
            {
                if (_settings.FntFIOSize == value)
                {
                    return;
                }
                else
                {
                    _settings.FntFIOSize = value;
                    RaisePropertyChanged("FntFIOSize");
                }
            }
        }


        /// <summary>
        /// Filled once in the constructor with three families; the setter raises no notification,
        /// so a later replacement would not reach existing bindings.
        /// </summary>
        private List<FontFamily> _TTFnames;
        public List <FontFamily> TTFnames
        {
            get { return _TTFnames; }
            set
            {
                _TTFnames = value;
            }
        }

        public FontFamily FntTitle
        {
            get { return _settings.FntTitle; }
            set
            {
                if (_settings.FntTitle == value)
                {
                    return;
                }
                else
                {
                    _settings.FntTitle = value;
                    RaisePropertyChanged("FntTitle");
                }
            }
        }

        public FontFamily FntText
        {
            get { return _settings.FntText; }
            set
            {
                if (_settings.FntText == value)
                {
                    return;
                }
                else
                {
                    _settings.FntText = value;
                    RaisePropertyChanged("FntText");
                }
            }
        }

        public FontFamily FntData
        {
            get { return _settings.FntData; }
            set
            {
                if (_settings.FntData == value)
                {
                    return;
                }
                else
                {
                    _settings.FntData = value;
                    RaisePropertyChanged("FntData");
                }
            }
        }

        public FontFamily FntFIO
        {
            get { return _settings.FntFIO; }
            set
            {
                if (_settings.FntFIO == value)
                {
                    return;
                }
                else
                {
                    _settings.FntFIO = value;
                    RaisePropertyChanged("FntFIO");
                }
            }
        }

        /// <summary>
        /// Besides the settings value, a changed limit sets the grade flag, so OK broadcasts a
        /// grade-name change even when no name was added or removed.
        /// </summary>
        public int MaxGradesTable
        {
            get { return _settings.MaxGradesTable; }
            set
            {
                if (_settings.MaxGradesTable == value)
                {
                    return;
                }
                else
                {
                    _settings.MaxGradesTable = value;
                    ChangeGradeName = true;
                    RaisePropertyChanged("MaxGradesTable");
                }
            }
        }

        /// <summary>
        /// A null parameter sends nothing.
        /// </summary>
        private void SendGradeName(GradeName gradeName)
        {
            if (gradeName != null)
            {
                Messenger.Default.Send(new GradeNameMessageCommunicator { GradeName = gradeName });
            }
        }

        /// <summary>
        /// Only true sends a message; false does nothing.
        /// </summary>
        private void SendGradeNameInformChange(bool change)
        {
            if (change)
            {
                Messenger.Default.Send(new ChangeGradeNameMessageCommunicator { ChangeGradeName = change });
            }
        }

        private void SendCourseNameInformChange(bool change)
        {
            if (change)
            {
                Messenger.Default.Send(new ChangeCourseNameMessageCommunicator { ChangeCourseName = change });
            }
        }

        /// <summary>
        /// Clears the bound list, then refills it from the proxy. If the proxy throws, the list
        /// stays empty, and the using block still restores the cursor.
        /// </summary>
        private void GetGradeNames()
        {
            using (new WpfWaitCursor())
            {
                GradeNames.Clear();
                foreach (GradeName rw in Proxy.GetGradeNames())
                {
                    GradeNames.Add(rw);
                }
            }
        }




        /// <summary>
        /// Each received DialogMessageCommunicator replaces Proxy; every later call, including
        /// deletes through _serviceProxy, then uses that service.
        /// </summary>
        private void ReceiveDataService()
        {
            Messenger.Default.Register<DialogMessageCommunicator>(
                this,
                msg => { Proxy = msg.Proxy; });
        }

        /// <summary>
        /// Registers only if GradeNameObj is non-null at this moment, which the constructor ensures
        /// by calling NewGradeName first. Each later GradeNameMessageCommunicator replaces the
        /// selection.
        /// </summary>
        private void ReceiveGradeName()
        {
            if (GradeNameObj != null)
            {
                Messenger.Default.Register<GradeNameMessageCommunicator>(
                this,
                msg => { GradeNameObj = msg.GradeName; });
            }
        }

        /// <summary>
        /// Same rule as ReceiveGradeName: NewCourseName must have run first, or no course-name
        /// messages are received.
        /// </summary>
        private void ReceiveCourseName()
        {
            if (CourseNameObj != null)
            {
                Messenger.Default.Register<CourseNameMessageCommunicator>(
                this,
                msg => { CourseNameObj = msg.Crs; });
            }
        }


        /// <summary>
        /// A null parameter sends nothing.
        /// </summary>
        private void SendCourseName(CourseName crs)
        {
            if (crs != null)
            {
                Messenger.Default.Send(new CourseNameMessageCommunicator { Crs = crs });
            }
        }

        /// <summary>
        /// Same in-place reload as GetGradeNames, for course names.
        /// </summary>
        private void GetCourseNames()
        {
            using (new WpfWaitCursor())
            {
                CourseNames.Clear();
                foreach (CourseName rw in Proxy.GetCourseNames())
                {
                    CourseNames.Add(rw);
                }
            }
        }




        /// <summary>
        /// Order matters. Proxy exists before any command can run, and both selections are created
        /// before the commands and before the Receive registrations, whose null checks would
        /// otherwise skip registering.
        /// </summary>
        public ParamsViewModel()
        {
            TTFnames = new List<FontFamily>();
            TTFnames.Add(new FontFamily("Times New Roman"));
            TTFnames.Add(new FontFamily("Arial"));
            TTFnames.Add(new FontFamily("Courier New"));
            ChangeGradeName = false;
            ChangeCourseName = false;

            // The default service builds its own database context; a DialogMessageCommunicator can
            // swap it later.
            Proxy = new DataService();
            ReceiveDataService();

            // The name is kept for this view model alone.
            this.SetName("Параметры");

            GradeNames = new ObservableCollection<GradeName>();
            CourseNames = new ObservableCollection<CourseName>();
            NewGradeName();
            NewCourseName();

            OK = new RelayCommand(() => OkExecute(), () => CanOkExecute());
            Cancel = new RelayCommand(() => CancelExecute());

            // Add commands depend on the text properties, delete commands on the selection's Id.
            // Neither list is loaded here; only the Read commands fill them.
            AddGradeNameCommand = new RelayCommand(AddGradeName, CanAddGradeName);
            ReadGradeNamesCommand = new RelayCommand(GetGradeNames);
            DeleteGradeNameCommand = new RelayCommand<GradeName>(DeleteGradeName, CanDeleteGradeName);
            SendGradeNameCommand = new RelayCommand<GradeName>(SendGradeName);
            SendGradeNameInformCommand = new RelayCommand<bool>(SendGradeNameInformChange);

            AddCourseNameCommand = new RelayCommand(AddCourseName, CanAddCourseName);
            ReadCourseNamesCommand = new RelayCommand(GetCourseNames);
            DeleteCourseNameCommand = new RelayCommand<CourseName>(DeleteCourseName, CanDeleteCourseName);
            SendCourseNameCommand = new RelayCommand<CourseName>(SendCourseName);
            
            ReceiveGradeName();
            ReceiveCourseName();
        }
    }
}
