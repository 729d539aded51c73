/*
 * Makes the partial Diplom class implement INotifyPropertyChanged by declaring its event.
 */
using System.ComponentModel;

namespace Diploma.Model
{
    public partial class Diplom : INotifyPropertyChanged
    {
        #region Конструктор

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
