/*
 * Entity Framework context for the diploma database. It opens the database through the connection
 * string named DiplomDBContext and has one DbSet per model type. Its constructor registers a
 * nested initializer that builds the schema from hand-written SQL: seven CREATE TABLE IF NOT
 * EXISTS statements, then an ALTER that adds column D10 to Diploms. Four tables reference Diploms
 * through a Diplom_Id foreign key. NameId and MarkId in Grades and Courses are plain integer
 * columns with no foreign key, and the SQL column lengths match the MaxLength attributes on the
 * entity classes where those exist.
 */
using System.Data.Entity;

namespace Diploma.Model
{
    class DiplomContext : DbContext
    {
        #region Конструктор
        public DiplomContext()
          : base("name=DiplomDBContext")
        {
            // SetInitializer registers a strategy per context type, so each new context repeats
            // the same registration with a fresh initializer.
            Database.SetInitializer(new BlankContextInitializer());
        }
        #endregion

        #region Коллекции

        public DbSet<Diplom> Diploms { get; set; }

        public DbSet<Grade> Grades { get; set; }

        public DbSet<Course> Courses { get; set; }

        public DbSet<EducationPractice> EducationPractices { get; set; }

        public DbSet<Internship> Internships { get; set; }

        public DbSet<GradeName> GradeNames { get; set; }

        public DbSet<CourseName> CourseNames { get; set; }
        #endregion

        #region SQL create table
        /// <summary>
        /// Overrides InitializeDatabase without calling the base, so the existence check and
        /// model-based creation of CreateDatabaseIfNotExists never run. The schema comes only from
        /// the SQL strings below.
        /// </summary>
        private class BlankContextInitializer:
          CreateDatabaseIfNotExists<DiplomContext> 
        {
            /// <summary>
            /// Runs on every context start-up. The CREATE TABLE IF NOT EXISTS statements make the
            /// tables of a new database, then the ALTER statement runs, and any exception it throws
            /// is discarded, so start-up continues whether or not column D10 already exists.
            /// </summary>
            public override void InitializeDatabase(DiplomContext context)
            {
                // Diploms is created first, ahead of the four tables whose Diplom_Id foreign keys
                // reference it. Because every statement has IF NOT EXISTS, running them against an
                // existing database leaves its tables and rows as they are.
                foreach (string sql in new[] { _createSql1, _createSql2, _createSql3, _createSql4, _createSql5, _createSql6, _createSql7 })
                {
                  context.Database.ExecuteSqlCommand(sql);
                }
                // The ALTER has no existence guard. A Diploms table built by _createSql1 already
                // declares D10, so the ALTER succeeds only on a Diploms table that lacks D10.
                try
                {
                  context.Database.ExecuteSqlCommand(_createSql8);
                }
                catch (System.Exception ) { }
            }
            /// <summary>
            /// D1, D2, D3 and D6 are NOT NULL, so every insert must supply them. The other columns
            /// may be left out; D10 then defaults to 0 and the rest to NULL.
            /// </summary>
            private readonly string _createSql1 =
                @"CREATE TABLE IF NOT EXISTS [Diploms] (
                      [Id] integer  NOT NULL PRIMARY KEY AUTOINCREMENT
                    , [D1] nvarchar(240) NOT NULL
                    , [D2] nvarchar(20) NOT NULL
                    , [D3] datetime NOT NULL
                    , [D4] nvarchar(80)  DEFAULT NULL
                    , [D5] nvarchar(420) DEFAULT NULL
                    , [D6] datetime NOT NULL
                    , [D7] nvarchar(40) DEFAULT NULL
                    , [D8] nvarchar(40) DEFAULT NULL
                    , [D9] nvarchar(80) DEFAULT NULL
                    , [F0] nvarchar(240) DEFAULT NULL
                    , [F1] nvarchar(240) DEFAULT NULL
                    , [F2] nvarchar(240) DEFAULT NULL
                    , [F8] datetime  DEFAULT NULL
                    , [F9] nvarchar(160) DEFAULT NULL
                    , [F10] nvarchar(80) DEFAULT NULL
                    , [F11] nvarchar(80)  DEFAULT NULL
                    , [F16] nvarchar(3) DEFAULT NULL
                    , [F17] nvarchar(3) DEFAULT NULL
                    , [F18] nvarchar(3) DEFAULT NULL
                    , [D10] integer DEFAULT 0
                 );";

            /// <summary>
            /// Diplom_Id is the column name the EF default convention gives the Diplom navigation
            /// property on Grade. NbHours allows 20 characters, the same limit as Grade.NbHours.
            /// </summary>
            private readonly string _createSql2 =
                @"CREATE TABLE IF NOT EXISTS[Grades] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                              ,[NameId] integer NOT NULL
                              ,[NbHours] nvarchar(20) DEFAULT NULL
                              ,[MarkId] integer NOT NULL
                              ,[Diplom_Id] integer NOT NULL
                              ,FOREIGN KEY(Diplom_Id) REFERENCES Diploms(Id)
                              );";

            /// <summary>
            /// A length of 420 matches the MaxLength on GradeName.Name.
            /// </summary>
            private readonly string _createSql3 =
              @"CREATE TABLE IF NOT EXISTS [GradeNames] (
                                [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                               ,[Name] nvarchar(420)  NOT NULL
                            );";

            /// <summary>
            /// Same shape as Grades but without NbHours; NameId is not declared as a foreign key to
            /// CourseNames.
            /// </summary>
            private readonly string _createSql4 =
                @"CREATE TABLE IF NOT EXISTS[Courses] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                              ,[NameId] integer NOT NULL
                              ,[MarkId] integer NOT NULL
                              ,[Diplom_Id] integer NOT NULL
                              ,FOREIGN KEY(Diplom_Id) REFERENCES Diploms(Id)
                              );";

            /// <summary>
            /// A length of 320 matches the MaxLength on CourseName.Name.
            /// </summary>
            private readonly string _createSql5 =
              @"CREATE TABLE IF NOT EXISTS[CourseNames] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                               ,[Name] nvarchar(320)  NOT NULL
                              );";
            /// <summary>
            /// Activity, Fund and Place are nullable and allow 160 characters each. The Internships
            /// table below has the same columns.
            /// </summary>
            private readonly string _createSql6 =
           @"CREATE TABLE IF NOT EXISTS[EducationPractices] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                               ,[Activity] nvarchar(160)
                               ,[Fund] nvarchar(160)
                               ,[Place] nvarchar(160)
                              ,[Diplom_Id] integer NOT NULL
                              ,FOREIGN KEY(Diplom_Id) REFERENCES Diploms(Id)
                              );";

            private readonly string _createSql7 =
              @"CREATE TABLE IF NOT EXISTS[Internships] (
                              [Id] integer   NOT NULL PRIMARY KEY AUTOINCREMENT
                               ,[Activity] nvarchar(160)
                               ,[Fund] nvarchar(160)
                               ,[Place] nvarchar(160)
                              ,[Diplom_Id] integer NOT NULL
                              ,FOREIGN KEY(Diplom_Id) REFERENCES Diploms(Id)
                              );";
            /// <summary>
            /// Runs separately from the CREATE statements so that a failure here cannot stop table
            /// creation.
            /// </summary>
            private readonly string _createSql8 =
              @"ALTER TABLE Diploms
              ADD D10 integer DEFAULT 0";
           }
        #endregion
    }
}
