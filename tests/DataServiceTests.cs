/*
 * Runs DataService against the SQLite database named by the DiplomDBContext connection string. It
 * covers deleting a diploma with its child rows and the create, list, rename and delete cycle of
 * grade and course names. Results are read back through a new DataService or through raw SQL in
 * RowsOf, so they come from the database file and not from the writing instance's memory.
 * Guid-based D4 values keep the diplomas of separate tests apart in the file the run shares.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.Linq;
using Diploma.Model;
using Xunit;

namespace Diploma.Tests
{
    /// <summary>
    /// The jobs that the window reaches through a MessageBox or the settings dialog, one level
    /// down, on the DataService.
    /// </summary>
    public class DataServiceTests
    {
        /// <summary>
        /// Counts the rows of a child table that point at the diploma through its Diplom_Id column,
        /// using its own ADO.NET connection outside Entity Framework.
        /// </summary>
        private static long RowsOf(string table, int diplomId)
        {
            using (SQLiteConnection con = new SQLiteConnection(ConfigurationManager.ConnectionStrings["DiplomDBContext"].ConnectionString))
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT COUNT(*) FROM " + table + " WHERE Diplom_Id = @id", con))
            {
                con.Open();
                cmd.Parameters.AddWithValue("@id", diplomId);
                // SQLite returns COUNT(*) as a 64-bit integer, hence the cast to long and the 0L
                // in the asserts.
                return (long)cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void DeleteDiplomRemovesTheDiplomaWithAllItsRows()
        {
            DataService ds = new DataService();
            Diplom d = new Diplom { D1 = "Петров", D2 = "2001", D4 = "DEL-" + Guid.NewGuid(), D9 = "нет" };
            d.Grades.Add(new Grade { NameId = 1, MarkId = 5 });
            d.Courses.Add(new Course { NameId = 1, MarkId = 5 });
            d.EducationPractices.Add(new EducationPractice { Activity = "a" });
            d.Internships.Add(new Internship { Activity = "b" });
            // The id is kept because d itself is handed to DeleteDiplom next.
            int id = ds.CreateDiplom(d);

            ds.DeleteDiplom(d);

            // A second service answers from the database, not from entities that ds still tracks.
            DataService other = new DataService();
            Assert.DoesNotContain(other.GetDiploms(), e => e.Id == id);
            foreach (string table in new[] { "Grades", "Courses", "EducationPractices", "Internships" })
            {
                // Each of the four child tables must hold no row for the id, so the delete has to
                // remove the children, not only the diploma row.
                Assert.Equal(0L, RowsOf(table, id));
            }

            // read back by another service, with its rows not loaded yet
            Diplom listed = new Diplom { D1 = "Сидоров", D2 = "2002", D4 = "DEL-" + Guid.NewGuid(), D9 = "нет" };
            listed.Grades.Add(new Grade { NameId = 1, MarkId = 4 });
            id = ds.CreateDiplom(listed);
            other.DeleteDiplom(other.GetDiploms().Single(e => e.Id == id));
            Assert.DoesNotContain(new DataService().GetDiploms(), e => e.Id == id);
            // The grade is counted in the table directly, because the listed entity's Grades were
            // never loaded by other.
            Assert.Equal(0L, RowsOf("Grades", id));
        }

        [Fact]
        public void GradeNamesAreCreatedListedFoundRenamedAndDeleted()
        {
            DataService ds = new DataService();
            GradeName gn = new GradeName { Name = "Математика" };
            int id = ds.CreateGradeName(gn);

            Assert.NotEqual(0, id);
            Assert.Contains(new DataService().GetGradeNames(), n => n.Id == id && n.Name == "Математика");
            Assert.Equal("Математика", ds.GetGradeNameById(id));
            // An unknown id, here -1, gives an empty string rather than null.
            Assert.Equal("", ds.GetGradeNameById(-1));

            gn.Name = "Высшая математика";
            ds.UpdateGradeName(gn);
            // The rename is seen by a fresh service, so it reached the database.
            Assert.Equal("Высшая математика", new DataService().GetGradeNameById(id));

            ds.DeleteGradeName(gn);
            // After the delete the lookup answers "" just as for an unknown id.
            Assert.Equal("", new DataService().GetGradeNameById(id));
        }

        [Fact]
        public void CourseNamesAreCreatedListedRenamedAndDeleted()
        {
            DataService ds = new DataService();
            // A course name that is empty is refused, and CreateCourseName answers 0.
            Assert.Equal(0, ds.CreateCourseName(new CourseName { Name = "" }));

            CourseName cn = new CourseName { Name = "Сварщик" };
            int id = ds.CreateCourseName(cn);

            Assert.NotEqual(0, id);
            Assert.Contains(new DataService().GetCourseNames(), n => n.Id == id && n.Name == "Сварщик");

            cn.Name = "Электросварщик";
            ds.UpdateCourseName(cn);
            Assert.Contains(new DataService().GetCourseNames(), n => n.Id == id && n.Name == "Электросварщик");

            ds.DeleteCourseName(cn);
            Assert.DoesNotContain(new DataService().GetCourseNames(), n => n.Id == id);
        }

        [Fact]
        public void AGradeNameThatCannotBeStoredAnswersZeroAndIsNotLeftPending()
        {
            DataService ds = new DataService();

            // The refused empty name answers 0 on the same service that is used next.
            Assert.Equal(0, ds.CreateGradeName(new GradeName { Name = "" }));

            int id = ds.CreateGradeName(new GradeName { Name = "Физика" });
            Assert.NotEqual(0, id);
            // Had the refused entity stayed pending, it would have been stored with "Физика"; no
            // empty-named row may be listed.
            Assert.DoesNotContain(new DataService().GetGradeNames(), n => n.Name == "");
        }
    }
}
