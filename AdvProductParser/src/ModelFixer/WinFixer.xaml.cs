using PluginShareLib.Data;
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Windows;

namespace AdvProductParser.ModelFixer
{
    /// <summary>
    /// WinFixer.xaml 的交互逻辑
    /// </summary>
    public partial class WinFixer : Window
    {
        #region Contruct
        public WinFixer()
        {
            InitializeComponent();
        }
        #endregion

        #region Windows Event

        /// <summary>
        /// Set inside the background work and cleared on completion. OnClosing reads it to decide
        /// whether closing needs confirmation.
        /// </summary>
        bool _isworking = false;
        /// <summary>
        /// Set once the window has closed, so the work's completion no longer sets its result.
        /// </summary>
        bool _isclosed = false;
        //加载完毕
        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Runs after the first render, so the window is visible before work starts and the
            // message boxes have a shown owner.
            RunTask();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // Confirmation is asked only while the work is running. Answering No cancels the
            // close, and any other case proceeds normally.
            if (_isworking && MessageBox.Show(this, "正在处理数据，确定要直接关闭吗？", "请注意", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
            {
                e.Cancel = true;
                return;
            }
            base.OnClosing(e);
            _isclosed = !e.Cancel;
        }
        #endregion

        #region Run Task
        //开始修复
        void RunTask()
        {
            var worker = new BackgroundWorker();
            // Written on the worker thread and read in RunWorkerCompleted. Whatever ExecuteSql
            // returns there is reported as the number of products repaired.
            var count = 0;
            worker.DoWork += (s, e) =>
            {
                _isworking = true;
                var bll = new MainDbBll();
                // A single statement with no parameters, which is why the parameter array below is
                // empty.
                var sql = "update T_NewProductDetail set [PAttr]=replace([PAttr],'Model Number','型号'),[PSummary]=getmodel(replace([PAttr],'Model Number','型号'))";
                count = bll.ExecuteSql(sql, new SQLiteParameter[0]);
            };

            //任务完成
            worker.RunWorkerCompleted += (s, e) =>
            {
                _isworking = false;

                // A failed statement shows its error. Otherwise zero, or any non-positive result,
                // shows the "nothing found" message instead of a count.
                if (e.Error != null)
                {
                    MessageBox.Show(this, $"修复产品型号出错:{e.Error.Message}", "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else if (count > 0)
                {
                    MessageBox.Show(this, $"共修复了{count}个产品。", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                else
                {
                    MessageBox.Show(this, "没有找到型号显示异常的产品", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
                // Setting DialogResult or closing while the dispatcher is shutting down, or after
                // the user closed the window, would fail, so both are done only before that.
                if (!_isclosed && !Dispatcher.HasShutdownFinished && !Dispatcher.HasShutdownStarted)
                {
                    this.DialogResult = true;//表示对话框是以一种被肯定的方式关闭的
                    this.Close();
                }
            };

            worker.RunWorkerAsync();
        }
        #endregion
    }
}
