using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Diploma.Model
{
    /// <summary>
    /// Has no Key attribute. The class carries a name, a hours text and a mark id.
    /// </summary>
    public class AddGrade
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string NbHours { get; set; }
        public int MarkId { get; set; }
    }

    public class Course
    {
        [Key]
        public int Id { get; set; }
        public int NameId { get; set; }
        public int MarkId { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can load the owning diploma lazily.
        /// </summary>
        public virtual Diplom Diplom { get; set; }
    }

    public class CourseName
    {
        [Key]
        public int Id { get; set; }
        [Required]
        [MaxLength(320)]
        public string Name { get; set; }
    }


}
