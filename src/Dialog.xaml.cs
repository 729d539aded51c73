using System;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Diploma.MessageInfrastructure;
using Diploma.ViewModel;

namespace Diploma
{
    /// <summary>
    /// Modal dialog that shows the screen of the view model type it is given. It closes on the
    /// SwitchToMain message that OK and Cancel send.
    /// </summary>
    public partial class Dialog : Window
    {
        #region Поля
        private readonly ViewModelBase _viewModel;
        #endregion

        #region Конструктор
        public Dialog(Type viewModelType)
        {
            InitializeComponent();
            Owner      = Application.Current.MainWindow;
            _viewModel = (ViewModelBase)Activator.CreateInstance(viewModelType);
            Title      = _viewModel.DisplayName();
            Content    = _viewModel;

            Messenger.Default.Register<SimpleMessage>(this, msg =>
            {
                if (msg.Type == SimpleMessage.MessageType.SwitchToMain) Close();
            });
        }
        #endregion

        #region Методы
        /// <summary>
        /// A closed dialog and its view model no longer answer messages.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            Messenger.Default.Unregister(this);
            _viewModel.Cleanup();
            base.OnClosed(e);
        }
        #endregion
    }
}
