/*
 * Wraps one GradeName instance in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public class GradeNameMessageCommunicator
    {
        #region Свойства
        public GradeName GradeName { get; set; }
        #endregion
    }
}
