/*
 * Wraps one Grade instance, Grd, in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public class GradeMessageCommunicator
    {
        #region Свойства
        public Grade Grd { get; set; }
        #endregion
    }
}
