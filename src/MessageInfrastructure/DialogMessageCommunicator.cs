/*
 * Wraps one IDataService instance, Proxy, in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public class DialogMessageCommunicator
    {
            #region Свойства
            public IDataService Proxy { get; set; }
            #endregion
    }
}
