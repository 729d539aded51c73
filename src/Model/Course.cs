/*
 * Entity for a Courses row that links integer NameId and MarkId values to one Diplom.
 */
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
    public class Course
    {
        #region Конструктор 

        [Key]
        public int Id { get; set; }
        public int NameId { get; set; }
        public int MarkId { get; set; }
        public virtual Diplom Diplom { get; set; }

        #endregion

    }
}
