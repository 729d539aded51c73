/*
 * Wraps a single bool flag, ChangeGradeName, in a passable object.
 */
namespace Diploma.MessageInfrastructure
{
    public class ChangeGradeNameMessageCommunicator
    {
            #region Свойства
            public bool ChangeGradeName { get; set; }
            #endregion

    }
}
