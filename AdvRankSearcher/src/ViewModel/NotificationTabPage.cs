using System.ComponentModel;

namespace AdvRankSearcher.ViewModel
{
    /// <summary>
    /// A page of the add-company dialog: its header, change notification, and validation that
    /// the page answers through GetError and GetErrorByColumName.
    /// </summary>
    internal abstract class NotificationTabPage : INotifyPropertyChanged, IDataErrorInfo
    {
        protected NotificationTabPage(string header)
        {
            Header = header;
        }

        public string Header { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual string GetError()
        {
            return null;
        }

        protected virtual string GetErrorByColumName(string columnName)
        {
            return null;
        }

        public string Error => GetError();

        public string this[string columnName] => GetErrorByColumName(columnName);
    }
}
