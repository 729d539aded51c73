/*
 * Lookup entity for course names; Name is required and limited to 320 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
    public class CourseName
    {
        #region Конструктор

        [Key]
        public int Id { get; set; }
        [Required]
        [MaxLength(320)]
        public string Name { get; set; }
        #endregion

    }
}
