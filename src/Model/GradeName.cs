/*
 * Lookup entity for grade names; Name is required and limited to 420 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
    public class GradeName
    {
        #region Конструктор
        [Key]
        public int Id { get; set; }
        [Required]
        [MaxLength(420)]
        public string Name { get; set; }
        #endregion

    }
}
