using GalaSoft.MvvmLight;

using System.Windows.Documents;
using System.Windows.Xps.Packaging;


namespace Diploma.ViewModel
{
    public class SubHelpViewModel : ViewModelBase
    {
        public SubHelpViewModel()
        {
            this.SetName("Help");

            // The path is relative to the current directory. A missing file throws from the
            // constructor.
            XpsDocument doc = new XpsDocument("Help.xps", System.IO.FileAccess.Read);
            XpsDoc = doc.GetFixedDocumentSequence();
        }

        private IDocumentPaginatorSource _xpsDoc;
        public IDocumentPaginatorSource XpsDoc
        {
            get => _xpsDoc;
            set
            {
                _xpsDoc = value;
                RaisePropertyChanged();
            }
        }
    }
}
