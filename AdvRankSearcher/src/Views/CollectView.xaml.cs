using System.Windows;

namespace AdvRankSearcher.Views
{
    /// <summary>
    /// The view of the add-company dialog's progress page (CollectVm).
    /// </summary>
    public partial class CollectView : ResourceDictionary
    {
        public CollectView()
        {
            InitializeComponent();
        }
    }
}
