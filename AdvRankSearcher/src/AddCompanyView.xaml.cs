/*
 * Builds the add-company dialog window. It adds two view resource dictionaries, loads the XAML,
 * binds a new AppVm that is given the window itself, and sets the window icon from icon.ico in the
 * application base directory when that file exists.
 */
using AdvRankSearcher.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Threading;
using AdvRankSearcher.ViewModel;


namespace AdvRankSearcher
{
    /// <summary>
    /// AddCompanyView.xaml 的交互逻辑
    /// </summary>
    public partial class AddCompanyView : Window
    {
        public AddCompanyView()
        {
            // The dictionaries are merged before InitializeComponent so the XAML can find their
            // resources while it loads.
            this.Resources.MergedDictionaries.Add(new Views.AddView());
            this.Resources.MergedDictionaries.Add(new Views.CollectView());
            InitializeComponent();

            this.DataContext = new AppVm(this);
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "icon.ico");
            if (File.Exists(path))
            {
                Icon = new BitmapImage(new Uri(path));
            }
        }
    }
}
