/*
 * Wraps one PosDragDrop position pair, Pos, in a passable object.
 */
using Diploma.Model;

namespace Diploma.MessageInfrastructure
{
    public  class GradesDragDropMessageCommunicator
    {
        #region Свойства
        public PosDragDrop Pos { get; set; }
        #endregion
    }
}
