using System.Windows;

namespace AdvRankSearcher.Views
{
    /// <summary>
    /// The view of the add-company dialog's input page (AddVm).
    /// </summary>
    public partial class AddView : ResourceDictionary
    {
        public AddView()
        {
            InitializeComponent();
        }
    }
}
