/*
 * Opens Help.xps read-only when constructed and exposes its fixed document sequence for a viewer;
 * Cleanup closes the file.
 */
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

            // The relative path resolves against the process's current directory; if the file
            // cannot be opened, the constructor throws.
            _doc = new XpsDocument("Help.xps", System.IO.FileAccess.Read);
            XpsDoc = _doc.GetFixedDocumentSequence();
        }

        private readonly XpsDocument _doc;

        /// <summary>
        /// The dialog calls this when it closes; the help file is then released.
        /// </summary>
        public override void Cleanup()
        {
            _doc.Close();
            base.Cleanup();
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
