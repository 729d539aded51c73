/*
 * Wraps one Diplom instance, Dpl, in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public class DiplomMessageCommunicator
    {
        #region Свойства
        public Diplom Dpl { get; set; }
        #endregion
    }
}
