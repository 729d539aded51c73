/*
 * Plain data holder for a grade: id, name, hours as text, mark id.
 */
namespace Diploma.Model
{
    public class AddGrade
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string NbHours { get; set; }
        public int MarkId { get; set; }
    }
}
