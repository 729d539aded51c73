using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.ObjectModel;


namespace Diploma.Model
{
    /// <summary>
    /// One diploma record. Field meanings are given in the comments beside the short names.
    /// </summary>
    public partial class Diplom
    {
        /// <summary>
        /// The collections start empty so a new diploma can take children without null checks.
        /// </summary>
        public Diplom()
        {
            Grades = new ObservableCollection<Grade>();
            Courses = new ObservableCollection<Course>();
            EducationPractices = new ObservableCollection<EducationPractice>();
            Internships = new ObservableCollection<Internship>();
        }
        [Key]
        public int Id { get; set; } // ID инициалов, персоны

        [Required]
        [MaxLength(240)]
        public string D1 { get; set; }  //Ф.И.О.

        [Required]
        [MaxLength(20)]
        public string D2 { get; set; }  //Дата рождения
        /// <summary>
        /// Required and non-nullable, so it must be set before the first save.
        /// </summary>
        [Required]
        public DateTime D3 { get; set; }  //Дата выдачи диплома


        [MaxLength(80)]
        public string D4 { get; set; }  //Регистрационный номер
        [MaxLength(420)]
        public string D5 { get; set; }  //Кем основан выдан
        public DateTime D6 { get; set; }  //когда выдан


        [MaxLength(40)]
        public string D7 { get; set; }  //наименование документа
        [MaxLength(40)]
        public string D8 { get; set; }  //Серия и номер
        [MaxLength(80)]
        public string D9 { get; set; }  //другие документы

        [MaxLength(240)]        
        public string F0 { get; set; }  //страница 2
        [MaxLength(240)]
        public string F1 { get; set; }  //профессия или специальность
        [MaxLength(640)]
        public string F2 { get; set; }  //профессия или специальность, с которой связана деятельность
        
        public DateTime? F8 { get; set; } //дата выдачи удостоверения
        [MaxLength(160)]
        public string F9 { get; set; }  // страница 3
        [MaxLength(80)]
        public string F10 { get; set; }  //руководитель органы
        [MaxLength(80)]
        public string F11 { get; set; }



        /// <summary>
        /// These three grade fields hold at most 3 characters each.
        /// </summary>
        [MaxLength(3)]
        public string F16 { get; set; }  //экзамен квалификационный при выпуске
        [MaxLength(3)]
        public string F17 { get; set; }  //оценки по всем предметам за все время обучения зачетные книжки
        [MaxLength(3)]
        public string F18 { get; set; }  // итоговая оценка государственной аттестации

        public bool D10 { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can lazy-load and track the child collections.
        /// </summary>
        public virtual ObservableCollection<Grade> Grades { get; set; }
        public virtual ObservableCollection<Course> Courses { get; set; }
        public virtual ObservableCollection<EducationPractice> EducationPractices { get; set; }
        public virtual ObservableCollection<Internship> Internships { get; set; }
    }
   
}
