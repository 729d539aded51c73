using GalaSoft.MvvmLight;

namespace Diploma.ViewModel
{
    public static class ViewModelBaseExtension
    {
        /// <summary>
        /// One static value serves every view model. SetName overwrites it no matter which instance
        /// is passed.
        /// </summary>
        public static string _Name;

        public static void SetName(this ViewModelBase vmb, string str)
        {
            _Name = str;
        }

        public static string DisplayName(this ViewModelBase vmb)
        {
            return _Name;
        }
      
    }
}
