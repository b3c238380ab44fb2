namespace AdvRankSearcher.ViewModel
{
    /// <summary>
    /// The progress page: what the work is doing, and how far it is (0 to 100).
    /// </summary>
    internal class CollectVm : NotificationTabPage
    {
        private string _progressText;
        private int _progressValue;

        public CollectVm() : base("采集企业信息")
        {
        }

        public string ProgressText
        {
            get { return _progressText; }
            set { _progressText = value; RaisePropertyChanged("ProgressText"); }
        }

        public int ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; RaisePropertyChanged("ProgressValue"); }
        }
    }
}
