/*
 * Wraps a single bool flag, ChangeCourseName, in a passable object.
 */
namespace Diploma.MessageInfrastructure
{
    public class ChangeCourseNameMessageCommunicator
    {
            #region Свойства
            public bool ChangeCourseName { get; set; }
            #endregion

    }
}
