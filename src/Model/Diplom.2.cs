using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
    /// <summary>
    /// Main diploma record. The MaxLength values match the nvarchar sizes of the Diploms table, and
    /// the Required fields are the NOT NULL columns.
    /// </summary>
    public class Diplom : INotifyPropertyChanged
    {
        #region Конструктор

        [Key]
        public int Id { get; set; }

        [Required]
        [MaxLength(240)]
        public string D1 { get; set; }                                 // 1

        [Required]
        [MaxLength(20)]
        public string D2 { get; set; }                                 // 2

        /// <summary>
        /// Required date, stored as a datetime column that does not allow null.
        /// </summary>
        [Required]
        public DateTime D3 { get; set; }                               // 3

        [MaxLength(80)]
        public string D4 { get; set; }                                 // 4

        [MaxLength(420)]
        public string D5 { get; set; }                                 // 5

        [Required]
        public DateTime D6 { get; set; }                               // 6

        [MaxLength(40)]
        public string D7 { get; set; }                                 // 7

        [MaxLength(40)]
        public string D8 { get; set; }                                 // 8

        [MaxLength(80)]
        public string D9 { get; set; }                                 // 9 - D10

        [MaxLength(240)]
        public string F0 { get; set; }                                 // 10 - No III type

        [MaxLength(240)]
        public string F1 { get; set; }                                 // 11

        [MaxLength(240)]
        public string F2 { get; set; }                                 // 12

        /// <summary>
        /// The only nullable date of the record.
        /// </summary>
        public DateTime? F8 { get; set; }                              //13

        [MaxLength(160)]
        public string F9 { get; set; }                                 //14

        [MaxLength(80)]
        public string F10 { get; set; }                                //15

        [MaxLength(80)]
        public string F11 { get; set; }                                //16 - No  type  

        /// <summary>
        /// F16, F17 and F18 each hold at most 3 characters.
        /// </summary>
        [MaxLength(3)]
        public string F16 { get; set; }

        [MaxLength(3)]
        public string F17 { get; set; }

        [MaxLength(3)]
        public string F18 { get; set; }

        /// <summary>
        /// The child lists are loaded through the Diplom_Id foreign keys of the child rows.
        /// </summary>
        public List<Grade> Grades { get; set; }
        public List<Course> Courses { get; set; }
        public List<EducationPractice> EducationPractices { get; set; }
        public List<Internship> Internships { get; set; }


        /// <summary>
        /// Added to existing databases by the ALTER TABLE statement, so older rows read as 0.
        /// </summary>
        public int D10 { get; set; }

        /// <summary>
        /// Declared but never raised in this class, so bindings are not notified when properties
        /// change.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
