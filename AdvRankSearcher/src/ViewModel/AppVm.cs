using DraraLin.ExControls.Controls.Commands;

namespace AdvRankSearcher.ViewModel
{
    /// <summary>
    /// The add-company dialog: its input and progress pages, the page shown, and the start and
    /// cancel commands of its buttons. The header is the window's title.
    /// </summary>
    internal class AppVm : NotificationTabPage
    {
        private NotificationTabPage _selectedItem;
        private bool _inCanceling;

        public AppVm(AddCompanyView view) : base("添加企业")
        {
            AppView = view;
            // The commands come first: the pages ask for RaiseCommands while they are built.
            StartCommand = new DelegateCommand(o => AddVm.Run(), o => AddVm != null && !AddVm.HasError && !AddVm.IsRuning);
            CancelCommand = new DelegateCommand(o =>
            {
                InCanceling = true;
                AddVm.Abort();
                AppView.Close();
            }, o => !InCanceling);
            CollectVm = new CollectVm();
            AddVm = new AddVm(this);
            SelectedItem = AddVm;
        }

        public AddCompanyView AppView { get; }
        public AddVm AddVm { get; }
        public CollectVm CollectVm { get; }
        public DelegateCommand StartCommand { get; }
        public DelegateCommand CancelCommand { get; }

        public NotificationTabPage SelectedItem
        {
            get { return _selectedItem; }
            set { _selectedItem = value; RaisePropertyChanged("SelectedItem"); RaiseCommands(); }
        }

        public bool InCanceling
        {
            get { return _inCanceling; }
            set { _inCanceling = value; RaisePropertyChanged("InCanceling"); RaiseCommands(); }
        }

        public void RaiseCommands()
        {
            StartCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
        }
    }
}
