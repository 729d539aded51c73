using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.ModelConfiguration.Conventions;
using Diploma.Migrations;

namespace Diploma.Model
{
    /// <summary>
    /// One context lives as long as the service. Entities it returns stay tracked, so edits to them
    /// are saved by any later SaveChanges.
    /// </summary>
    public class DataService : IDataService
    {
        DiplomContext context;
        public DataService()
        {
            // Migrates the database to the latest migration when the context is first used.
            Database.SetInitializer(new MigrateDatabaseToLatestVersion<DiplomContext, Configuration>());
            context = new DiplomContext();
        }

        public ObservableCollection<Diplom> GetDiploms()
        {
            ObservableCollection<Diplom> observableDpl = new ObservableCollection<Diplom>();
            foreach (Diplom dpl in context.Diploms)
            {
                observableDpl.Add(dpl);
            }
            return observableDpl;
        }

        /// <summary>
        /// Returns 0 when the diploma cannot be stored; it is then not left pending in the context.
        /// </summary>
        public int CreateDiplom(Diplom dpl)
        {
            try
            {
                context.Diploms.Add(dpl);
                context.SaveChanges();
                return dpl.Id;
            }
            catch (Exception)
            {
                // Leaving the context takes the rows out of the diploma, so they are put back.
                List<Grade> grades = dpl.Grades.ToList();
                List<Course> courses = dpl.Courses.ToList();
                List<EducationPractice> practices = dpl.EducationPractices.ToList();
                List<Internship> internships = dpl.Internships.ToList();
                UndoChanges();
                grades.ForEach(dpl.Grades.Add);
                courses.ForEach(dpl.Courses.Add);
                practices.ForEach(dpl.EducationPractices.Add);
                internships.ForEach(dpl.Internships.Add);
                return 0;
            }
        }

        /// <summary>
        /// Relies on the tracked changes to dpl and saves every pending change in the context. Any
        /// failure returns 0, and the changes that failed are taken back.
        /// </summary>
        public int UpdateDiplom(Diplom dpl)
        {
            try
            {
                context.SaveChanges();                
                return dpl.Id;
            }
            catch (Exception)
            {
                UndoChanges();
                return 0;
            }
        }

        /// <summary>
        /// Takes back what a failed save left pending in the context: new entities leave it, and
        /// changed ones are read again from the database.
        /// </summary>
        private void UndoChanges()
        {
            foreach (DbEntityEntry entry in context.ChangeTracker.Entries().ToList())
            {
                if (entry.State == EntityState.Added) entry.State = EntityState.Detached;
                else if (entry.State != EntityState.Unchanged) entry.Reload();
            }
        }

        public int DeleteCourse(Course course)
        {
            context.Courses.Remove(course);
            context.SaveChanges();

            return 0;
        }

        public int DeleteGrade(Grade grade)
        {
            context.Grades.Remove(grade);
            context.SaveChanges();

            return 0;
        }

        public int DeleteEducationPractice(EducationPractice educationPractice)
        {
            context.EducationPractices.Remove(educationPractice);
            context.SaveChanges();

            return 0;
        }

        public int DeleteInternship(Internship internship)
        {
            context.Internships.Remove(internship);
            context.SaveChanges();

            return 0;
        }
        /// <summary>
        /// Child rows are removed before the diploma, and everything is committed in one
        /// SaveChanges.
        /// </summary>
        public int DeleteDiplom(Diplom dpl)
        {

            context.Courses.RemoveRange(dpl.Courses);
            context.Grades.RemoveRange(dpl.Grades);
            context.EducationPractices.RemoveRange(dpl.EducationPractices);
            context.Internships.RemoveRange(dpl.Internships);

            context.Diploms.Remove(dpl);
            context.SaveChanges();

            return 0;
        }
        public ObservableCollection<GradeName> GetGradeNames()
        {
            ObservableCollection<GradeName> observableNames = new ObservableCollection<GradeName>();
            foreach (GradeName gn in context.GradeNames)
            {
                observableNames.Add(gn);
            }
            return observableNames;
        }
        /// <summary>
        /// Returns an empty string when no name has the id. This scans every grade name.
        /// </summary>
        public string GetGradeNameById(int id)
        {
            string name = "";
            foreach (GradeName gn in context.GradeNames)
            {
                if (id == gn.Id)
                {
                    name = gn.Name;
                    break;
                }
            }
            return name;
        }
        /// <summary>
        /// Returns 0 on any save error. Callers treat 0 as "not stored", so the failed name is
        /// taken out of the context again and later saves are not held up by it.
        /// </summary>
        public int CreateGradeName(GradeName gradeName)
        {
            try
            {
                context.GradeNames.Add(gradeName);
                context.SaveChanges();
                return gradeName.Id;
            }
            catch (Exception)
            {
                context.GradeNames.Remove(gradeName);
                return 0;
            }
        }

        /// <summary>
        /// Saves all pending changes in the context, not only gradeName.
        /// </summary>
        public int UpdateGradeName(GradeName gradeName)
        {
            context.SaveChanges();
            return gradeName.Id;
        }

        public int DeleteGradeName(GradeName gradeName)
        {
            context.GradeNames.Remove(gradeName);
            context.SaveChanges();

            return 0;
        }


        public ObservableCollection<CourseName> GetCourseNames()
        {
            ObservableCollection<CourseName> observableCrs = new ObservableCollection<CourseName>();
            foreach (CourseName cn in context.CourseNames)
            {
                observableCrs.Add(cn);
            }
            return observableCrs;
        }

        /// <summary>
        /// Returns 0 on any save error, as CreateGradeName does, and takes the failed name out of
        /// the context again.
        /// </summary>
        public int CreateCourseName(CourseName courseName)
        {
            try
            {
                context.CourseNames.Add(courseName);
                context.SaveChanges();
                return courseName.Id;
            }
            catch (Exception)
            {
                context.CourseNames.Remove(courseName);
                return 0;
            }
        }

        public int UpdateCourseName(CourseName courseName)
        {
            context.SaveChanges();
            return courseName.Id;
        }

        public int DeleteCourseName(CourseName courseName)
        {
            context.CourseNames.Remove(courseName);
            context.SaveChanges();

            return 0;
        }


    }

}
