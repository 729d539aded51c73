/*
 * Drives MainViewModel through its commands and the default messenger as the main window does,
 * with the view model taken from ViewModelLocator. Filled builds a complete diploma with three
 * grades and one each of course, practice and internship. SaveNew saves such a diploma through
 * SaveCommand, and Stored reads a diploma back through a fresh DataService, so the asserts see
 * what reached the database. Guid-based D4 registration numbers keep the records of different
 * tests apart in the database the run shares.
 */
using System;
using System.Linq;
using Diploma.MessageInfrastructure;
using Diploma.Model;
using Diploma.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using Xunit;

namespace Diploma.Tests
{
    /// <summary>
    /// The jobs of the main window, through the MainViewModel that the ViewModelLocator builds
    /// with the registered DataService.
    /// </summary>
    public class MainViewModelTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this field is read again for
        /// every test.
        /// </summary>
        private readonly MainViewModel _vm = new ViewModelLocator().Main;

        private static Diplom Filled(string d4)
        {
            // D1, D2, D4 and D9 are the fields whose emptiness disables Save. D3, D6 and F8 are
            // dates, so their round trip through the database can be checked.
            Diplom d = new Diplom { D1 = "Иванов Иван Иванович", D2 = "01.02.2000", D3 = new DateTime(2020, 6, 30), D4 = d4, D5 = "Колледж", D6 = new DateTime(2020, 7, 1), D9 = "нет", F2 = "Техник", F8 = new DateTime(2020, 7, 2), F11 = "11" };
            d.Grades.Add(new Grade { NameId = 1, NbHours = "72", MarkId = (int)MarkType.отлично });
            d.Grades.Add(new Grade { NameId = 2, NbHours = "36", MarkId = (int)MarkType.хорошо });
            d.Grades.Add(new Grade { NameId = 3, NbHours = "18", MarkId = (int)MarkType.зачтено });
            d.Courses.Add(new Course { NameId = 7, MarkId = (int)MarkType.хорошо });
            d.EducationPractices.Add(new EducationPractice { Activity = "Учебная", Fund = "2 недели", Place = "Мастерская" });
            d.Internships.Add(new Internship { Activity = "Производственная", Fund = "4 недели", Place = "Завод" });
            return d;
        }

        private Diplom SaveNew(string d4)
        {
            Diplom d = Filled(d4);
            // The diploma is made current before the command runs, as in the window. After a
            // successful save, Dipl is replaced, so the saved object is returned instead.
            _vm.Dipl = d;
            _vm.SaveCommand.Execute(d);
            return d;
        }

        private static Diplom Stored(int id)
        {
            return new DataService().GetDiploms().Single(e => e.Id == id);
        }

        [Fact]
        public void SaveStoresTheDiplomaWithAllRowsAndStartsANewRecord()
        {
            Diplom tooLong = Filled("S-" + Guid.NewGuid());
            tooLong.F16 = "отлично";
            _vm.Dipl = tooLong;
            _vm.SaveCommand.Execute(tooLong);
            // With F16 set, the save is expected to be refused: the Id stays 0, the diploma is not
            // listed, and the current record keeps its three grades.
            Assert.Equal(0, tooLong.Id);
            Assert.DoesNotContain(tooLong, _vm.Diploms);
            Assert.Equal(3, _vm.Dipl.Grades.Count);

            Diplom d = SaveNew("S-" + Guid.NewGuid());

            Assert.NotEqual(0, d.Id);
            Assert.Contains(d, _vm.Diploms);
            // After a successful save, the current record is a new, unsaved diploma.
            Assert.Equal(0, _vm.Dipl.Id);
            Assert.NotSame(d, _vm.Dipl);

            Diplom back = Stored(d.Id);
            Assert.Equal(d.D4, back.D4);
            Assert.Equal(d.D3, back.D3);
            Assert.Equal(d.F8, back.F8);
            // The order of grades read back is not fixed, so the name ids are sorted before the
            // compare.
            Assert.Equal(new[] { 1, 2, 3 }, back.Grades.Select(g => g.NameId).OrderBy(n => n));
            Assert.Equal("72", back.Grades.Single(g => g.NameId == 1).NbHours);
            Assert.Equal((int)MarkType.хорошо, back.Courses.Single().MarkId);
            Assert.Equal("Мастерская", back.EducationPractices.Single().Place);
            Assert.Equal("Завод", back.Internships.Single().Place);
        }

        [Fact]
        public void SaveIsDisabledWhileARequiredFieldIsEmpty()
        {
            // Each of the four required fields is cleared on its own, to "" or to null, on a
            // freshly filled diploma.
            foreach (Action<Diplom> clear in new Action<Diplom>[] { d => d.D1 = "", d => d.D2 = null, d => d.D4 = "", d => d.D9 = null })
            {
                _vm.Dipl = Filled("E-1");
                Assert.True(_vm.SaveCommand.CanExecute(_vm.Dipl));
                clear(_vm.Dipl);
                Assert.False(_vm.SaveCommand.CanExecute(_vm.Dipl));
            }
        }

        [Fact]
        public void NewOnAnOpenedDiplomaGivesAPrefilledUnsavedCopy()
        {
            // The diploma is read back from the database, so it and its rows carry stored Ids.
            Diplom opened = Stored(SaveNew("N-" + Guid.NewGuid()).Id);
            _vm.Dipl = opened;
            Assert.True(_vm.NewCommand.CanExecute(null));

            _vm.NewCommand.Execute(null);

            Diplom copy = _vm.Dipl;
            Assert.NotSame(opened, copy);
            Assert.Equal(0, copy.Id);
            // New keeps most fields of the opened diploma but gives F11 as "" and D4 as null. The
            // rows are copied with Id 0, so a save would insert them.
            Assert.Equal("", copy.F11);
            Assert.Equal(opened.D1, copy.D1);
            Assert.Equal(opened.D3, copy.D3);
            Assert.Equal(opened.F2, copy.F2);
            Assert.Null(copy.D4);
            Assert.Equal(3, copy.Grades.Count);
            Assert.All(copy.Grades, g => Assert.Equal(0, g.Id));
            Assert.Equal(opened.Grades.Select(g => g.NameId), copy.Grades.Select(g => g.NameId));
            Assert.Equal(0, copy.Courses.Single().Id);
            Assert.Equal("Учебная", copy.EducationPractices.Single().Activity);
            Assert.Equal("Завод", copy.Internships.Single().Place);
            // New was enabled on the opened stored diploma and is disabled on the unsaved copy it
            // made.
            Assert.False(_vm.NewCommand.CanExecute(null));
        }

        [Fact]
        public void SearchFindsTheDiplomasWhoseRegistrationNumberStartsWithTheText()
        {
            string prefix = "Q" + Guid.NewGuid().ToString("N");
            Diplom a = SaveNew(prefix + "-1");
            Diplom b = SaveNew(prefix + "-2");
            // This record contains the prefix but does not start with it, so the search must leave
            // it out. DiplomFio holds the search text that is matched against D4.
            SaveNew("X" + prefix);

            _vm.DiplomFio = prefix;
            _vm.SearchCommand.Execute(null);

            // The ids are sorted because the order of the search result is not asserted.
            Assert.Equal(new[] { a.Id, b.Id }, _vm.Diploms.Select(e => e.Id).OrderBy(i => i));
        }

        [Fact]
        public void AnOpenedDiplomaEditedAndSavedAgainIsStored()
        {
            int id = SaveNew("U-" + Guid.NewGuid()).Id;
            Diplom opened = _vm.Diploms.Single(e => e.Id == id);
            _vm.Dipl = opened;
            opened.F16 = "отлично";
            _vm.SaveCommand.Execute(opened);
            // The refused save left nothing stored, so F16 is still null in the database.
            Assert.Null(Stored(id).F16);

            _vm.Dipl = opened;
            opened.D5 = "Другой колледж";
            opened.Grades.Add(new Grade { NameId = 9, NbHours = "10", MarkId = (int)MarkType.x });
            _vm.SaveCommand.Execute(opened);

            Diplom back = Stored(id);
            Assert.Equal("Другой колледж", back.D5);
            // The three saved grades plus the added one give 4.
            Assert.Equal(4, back.Grades.Count);
        }

        [Fact]
        public void EachViewModelKeepsItsOwnDisplayName()
        {
            // The second view model gets its own DataService and is cleaned up before the asserts,
            // so neither name nor Cleanup may leak into _vm.
            MainViewModel other = new MainViewModel(new DataService());
            _vm.SetName("Главное окно");
            other.SetName("Параметры");
            other.Cleanup();

            Assert.Equal("Главное окно", _vm.DisplayName());
            Assert.Equal("Параметры", other.DisplayName());
        }

        [Fact]
        public void DraggingAGradeRowOntoAnotherSwapsTheirNames()
        {
            _vm.Dipl = Filled("D-1");

            // This is the message MainWindow sends on a drop. Here the row at index 0 is dropped
            // on the row at index 2.
            Messenger.Default.Send(new GradesDragDropMessageCommunicator { Pos = new PosDragDrop(0, 2) });

            // Name ids 1, 2, 3 become 3, 2, 1: the ends swap and the middle stays. Hours stay in
            // their rows, so only the names moved.
            Assert.Equal(new[] { 3, 2, 1 }, _vm.Dipl.Grades.Select(g => g.NameId));
            Assert.Equal(new[] { "72", "36", "18" }, _vm.Dipl.Grades.Select(g => g.NbHours));
        }

        [Fact]
        public void StoredRowsAreDeletedOneByOne()
        {
            int id = SaveNew("R-" + Guid.NewGuid()).Id;
            Diplom opened = _vm.Diploms.Single(e => e.Id == id);

            // Each delete command gets a stored row of the opened diploma and removes it from the
            // database.
            _vm.DeleteGradeCommand.Execute(opened.Grades.First());
            _vm.DeleteCourseCommand.Execute(opened.Courses.Single());
            _vm.DeleteEducationPracticeCommand.Execute(opened.EducationPractices.Single());
            _vm.DeleteInternshipCommand.Execute(opened.Internships.Single());

            Diplom back = Stored(id);
            // Three saved grades less the one deleted leave 2. The other lists had one row each
            // and are now empty.
            Assert.Equal(2, back.Grades.Count);
            Assert.Empty(back.Courses);
            Assert.Empty(back.EducationPractices);
            Assert.Empty(back.Internships);
        }
    }
}
