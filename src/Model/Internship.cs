/*
 * Entity for an Internships row tied to one Diplom. Its three text fields have no length attribute
 * here, while the table allows 160 characters each.
 */
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
    public class Internship
    {
        #region Конструктор
        [Key]
        public int Id { get; set; }
        public string Activity { get; set; }
        public string Fund { get; set; }
        public string Place { get; set; }
        public virtual Diplom Diplom { get; set; }
        #endregion
    }
}
