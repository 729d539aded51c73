/*
 * Wraps one CourseName instance, Crs, in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public class CourseNameMessageCommunicator
    {
        #region Свойства
        public CourseName Crs { get; set; }
        #endregion
    }
}
