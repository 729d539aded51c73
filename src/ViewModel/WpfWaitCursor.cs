/*
 * Shows the wait cursor for the life of a using block: construction saves the current override and
 * sets Wait, and Dispose restores it.
 */
using System;
using System.Windows.Input;

namespace Diploma.ViewModel
{
    public class WpfWaitCursor : IDisposable
    {
        private Cursor m_oldCursor;

        public WpfWaitCursor()
        {
            m_oldCursor = Mouse.OverrideCursor;
            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Mouse.OverrideCursor = m_oldCursor;
        }

        #endregion
    }
}
