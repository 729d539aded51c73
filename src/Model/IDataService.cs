/*
 * Data-access contract with get, create, update and delete for diplomas, grade names and course
 * names. It offers only delete for courses, grades, education practices and internships, plus a
 * lookup from a grade-name id to its text. Lists come back as ObservableCollection, which WPF
 * bindings can watch for additions and removals.
 */
using System.Collections.ObjectModel;

namespace Diploma.Model
{

    public interface IDataService
    {
        ObservableCollection<Diplom> GetDiploms();
        int CreateDiplom(Diplom dpl);
        int UpdateDiplom(Diplom dpl);
        int DeleteDiplom(Diplom dpl);

        ObservableCollection<GradeName> GetGradeNames();
        int CreateGradeName(GradeName gradeName);
        int UpdateGradeName(GradeName gradeName);
        int DeleteGradeName(GradeName gradeName);

        ObservableCollection<CourseName> GetCourseNames();
        int CreateCourseName(CourseName courseName);
        int UpdateCourseName(CourseName courseName);
        int DeleteCourseName(CourseName courseName);

        int DeleteCourse(Course course);
        int DeleteGrade(Grade grade);
        int DeleteEducationPractice(EducationPractice educationPractice);
        int DeleteInternship(Internship internship);
        string GetGradeNameById(int id);
    }
}
