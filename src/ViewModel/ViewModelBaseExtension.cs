using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;

namespace Diploma.ViewModel
{
    public static class ViewModelBaseExtension
    {
        /// <summary>
        /// Each view model keeps the name that SetName gave it; the entry goes with the view model.
        /// </summary>
        public static readonly ConditionalWeakTable<ViewModelBase, string> _Name = new ConditionalWeakTable<ViewModelBase, string>();

        public static void SetName(this ViewModelBase vmb, string str)
        {
            _Name.Remove(vmb);
            _Name.Add(vmb, str);
        }

        public static string DisplayName(this ViewModelBase vmb)
        {
            return _Name.TryGetValue(vmb, out string name) ? name : null;
        }
      
    }
}
