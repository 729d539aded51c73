/*
 * Holds a previous and a current integer position; the constructor sets both, but they stay public
 * mutable fields.
 */
namespace Diploma.Model
{
    public class PosDragDrop
    {
        #region Конструктор
        public PosDragDrop(int prev_Position, int current_Position)
        {
            this.prev_Position = prev_Position;
            this.current_Position = current_Position;
        }
        #endregion

        #region Поля
        public int prev_Position;
        public int current_Position;
        #endregion
    }
}
