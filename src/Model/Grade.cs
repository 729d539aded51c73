/*
 * Entity for a Grades row tied to one Diplom. NameId and MarkId are plain integers, and NbHours is
 * limited to 20 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace Diploma.Model
{
  public class Grade
  {
    #region Конструктор

    [Key]
    public int Id { get; set; }

    public int NameId { get; set; }

    [MaxLength(20)]
    public string NbHours { get; set; }

    public int MarkId { get; set; }

    public virtual Diplom Diplom { get; set; }
    #endregion
  }
}
