/*
 * View model for the add-company tab of the dialog. It validates the entered shop URL and keeps
 * two keyword-import options in the executable's appSettings. On Run it starts a BackgroundWorker
 * that fetches the shop home page, extracts the company name and inserts the company. If enabled,
 * it then walks the shop's featured product list pages, reads each product's keywords and inserts
 * them. Progress goes to AppVm.CollectVm, whose tab is shown while the work runs; success closes
 * the dialog with DialogResult true, and an exception is shown before the add tab is selected
 * again.
 */
using AdvRankSearcher.Data;
using AdvRankSearcher.Model;
using DraraLin.ExControls.Controls.Commands;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.Extensions;
using DraraLin.Infrastructure.HTML;
using DraraLin.Plugin;
using HtmlAgilityPack;
using Newtonsoft.Json;
using PluginShareLib;
using PluginShareLib.AliPage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows;

namespace AdvRankSearcher.ViewModel
{
    internal class AddVm : NotificationTabPage
    {
        #region Fields
        private bool _importWindowKeyword = false;
        private bool _importOnlyMainKeyword = false;
        private string _url;
        private bool _isRuning;
        private System.Configuration.Configuration _config;
        /// <summary>
        /// Keys under appSettings in the executable's configuration file.
        /// </summary>
        private const string ImportWindowKeywordKey = "Rank_ImportWPKeyword";
        private const string ImportOnlyMainKeywordKey = "Rank_JustImportMainKeyword";
        #endregion

        #region Constracts
        public AddVm(AppVm appvm) : base("企业网址录入")
        {
            this.AppVm = appvm;
            this.SetOwnerShopCommand = new DelegateCommand((obj) => this.SetOwnerShopCommandExecute(obj), (o) => true);
            // The configuration must be opened before the two properties are set below, because
            // their setters write through SaveConfig. A missing key counts as true, and each
            // assignment writes the value back to the file.
            _config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            try
            {
                this.ImportWindowKeyword = bool.Parse(_config.AppSettings.Settings[ImportWindowKeywordKey]?.Value ?? "true");
                this.ImportOnlyMainKeyword = bool.Parse(_config.AppSettings.Settings[ImportOnlyMainKeywordKey]?.Value ?? "true");
            }
            catch (Exception ex)
            {
                // A value that bool.Parse rejects is logged; that option, and the second one too
                // if the first fails, keep their field value false.
                LogWriter.WriteTextToLogFile("查询排名功能添加企业功能读取参数出错。", ex);
            }
        }
        #endregion

        protected override string GetError()
        {
            // Joins all current error messages with no separator; the result is empty when nothing
            // is invalid.
            return this._error.Aggregate("", (s, e) => s + e.Value);
        }

        protected override string GetErrorByColumName(string columnName)
        {
            try
            {
                string result = null;
                // Only Url is validated: it must be non-blank and contain .alibaba.com in any
                // letter case, so abc.en.alibaba.com passes while abc.com gets the second message.
                if (columnName == "Url")
                {
                    if (string.IsNullOrEmpty(this.Url) || string.IsNullOrWhiteSpace(this.Url.Trim()))
                        result = "请输入店铺网址。";
                    else if (!this.Url.ToLower().Contains(".alibaba.com"))
                        result = "请输入正确的阿里店铺网址(类似http://***.en.alibaba.com)。";
                }
                // The result is mirrored in _error, which drives GetError and HasError. The
                // finally block refreshes AppVm's commands on every validation so their enabled
                // state follows.
                if (result == null)
                {
                    if (this._error.ContainsKey(columnName))
                        this._error.Remove(columnName);
                }
                else
                    this._error[columnName] = result;
                return result;
            }
            finally
            {
                this.AppVm.RaiseCommands();
            }
        }

        private void SetOwnerShopCommandExecute(object obj)
        {
            this.Url = string.Format("http://{0}", DraraLin.Plugin.AppContext.Default.ClientConfig.ShopHost);

        }
        public AppVm AppVm { get; private set; }

        public string Url
        {
            get { return this._url; }
            set
            {
                // Leading and trailing spaces are dropped, and null is stored as is. Commands are
                // refreshed on every change.
                if (value != null)
                    value = value.Trim();
                _url = value;
                RaisePropertyChanged("Url");
                this.AppVm.RaiseCommands();
            }
        }
        public bool ImportWindowKeyword
        {
            get { return _importWindowKeyword; }
            set
            {
                _importWindowKeyword = value;
                SaveConfig(ImportWindowKeywordKey, value);
                RaisePropertyChanged("ImportWindowKeyword");
            }
        }
        public bool ImportOnlyMainKeyword
        {
            get { return _importOnlyMainKeyword; }
            set
            {
                _importOnlyMainKeyword = value;
                SaveConfig(ImportOnlyMainKeywordKey, value);
                RaisePropertyChanged("ImportOnlyMainKeyword");
            }
        }

        private void SaveConfig(string key,object value)
        {
            // Adds the key when it is absent and otherwise overwrites its value, then saves the
            // modified settings to the executable's configuration file, so each toggle persists at
            // once.
            if (_config.AppSettings.Settings[key] == null)
            {
                _config.AppSettings.Settings.Add(key, value.ToString());
                _config.Save(ConfigurationSaveMode.Modified);
            }
            else
            {
                _config.AppSettings.Settings[key].Value = value.ToString();
            }
            _config.Save(ConfigurationSaveMode.Modified);
        }

        public DelegateCommand SetOwnerShopCommand { get; private set; }

        public bool IsRuning { get { return _isRuning; } set { _isRuning = value; RaisePropertyChanged("IsRuning"); } }

        /// <summary>
        /// Worker of the current Run. It is replaced on each Run and used by Abort to request
        /// cancellation.
        /// </summary>
        private BackgroundWorker _worker;

        public void Abort()
        {
            // Only requests cancellation; the work stops at the next CancellationPending check,
            // which happens only in the product keyword loop.
            _worker?.CancelAsync();
        }

        public void Run()
        {
            try
            {
                IsRuning = true;
                // A previous worker is detached from these handlers before being cancelled, so its
                // later progress or completion can no longer update this view model.
                if (_worker != null)
                {
                    _worker.DoWork -= this.Worker_DoWork;
                    //工作线程进度退出事件
                    _worker.RunWorkerCompleted -= this.Worker_RunWorkerCompleted;
                    //工作线程更新进度事件
                    _worker.ProgressChanged -= this.Worker_ProgressChanged;
                    _worker.CancelAsync();
                    _worker = null;
                }
                _worker = new BackgroundWorker();
                //工作内容处理
                _worker.DoWork += this.Worker_DoWork;
                //工作线程进度退出事件
                _worker.RunWorkerCompleted += this.Worker_RunWorkerCompleted;
                //工作线程更新进度事件
                _worker.ProgressChanged += this.Worker_ProgressChanged;
                _worker.WorkerReportsProgress = true;
                _worker.WorkerSupportsCancellation = true;
                // RunWorkerAsync runs Worker_DoWork on a thread-pool thread; the collect tab is
                // then selected to show progress.
                _worker.RunWorkerAsync();
                AppVm.SelectedItem = AppVm.CollectVm;
            }
            catch (Exception ex)
            {
                // If starting fails, the running flag is cleared, the error is shown over the
                // dialog and the add tab is selected again.
                IsRuning = false;
                LogWriter.WriteTextToLogFile("获取企业名称失败", ex);
                MessageBox.Show(AppVm.AppView, string.Format("添加企业失败:{0}", ex.Message),
                    "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                AppVm.SelectedItem = AppVm.AddVm;
            }
        }

        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A progress value of -1 carries status text in UserState; any other value is a
            // percentage for the progress bar.
            if (e.ProgressPercentage == -1)
                AppVm.CollectVm.ProgressText = e.UserState as string;
            else
            {
                AppVm.CollectVm.ProgressValue = e.ProgressPercentage;
            }

        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // e.Result is an Exception, true or false, as set by Worker_DoWork. An exception
                // is shown and the add tab is restored. True closes the dialog with DialogResult
                // true, so the caller refreshes its list. False takes neither branch.
                Type type = e.Result.GetType();
                if (typeof(Exception).IsAssignableFrom(type))
                {
                    MessageBox.Show(AppVm.AppView, ((Exception)e.Result).Message,
                        "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                    IsRuning = false;
                    AppVm.InCanceling = false; AppVm.SelectedItem = AppVm.AddVm;
                }
                else if (type == typeof(bool) && (bool)e.Result)
                {
                    AppVm.AppView.DialogResult = true;
                    AppVm.AppView.Close();
                }
                LogWriter.WriteTextToLogFile("添加企业异常。", type.ToString());
            }
            catch (Exception ex)
            {
                // Errors in this handler are shown, and the running flag and add tab are reset the
                // same way as for a worker exception.
                LogWriter.WriteTextToLogFile("添加企业完成事件时出错", ex);
                MessageBox.Show(AppVm.AppView, ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Hand);
                IsRuning = false;
                AppVm.InCanceling = false; AppVm.SelectedItem = AppVm.AddVm;
            }
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var wk = (BackgroundWorker)sender;
                // The company must be inserted first, because that step also stores the home page
                // the keyword import reads. Progress jumps to 50 before the keyword import and
                // ends at 100.
                if (GetCompanyName())
                {
                    if (ImportWindowKeyword)
                    {
                        wk.ReportProgress(50);
                        GetWindowProductKeywords(wk);
                    }
                    wk.ReportProgress(100);
                    e.Result = true;
                }
                else
                    e.Result = false;
            }
            catch (Exception ex)
            {
                LogWriter.WriteTextToLogFile("企业名称读取出错。", ex);
                // Exceptions are returned as the result rather than thrown, so the completed
                // handler can show them.
                e.Result = ex;
            }
        }
        private void GetWindowProductKeywords(BackgroundWorker wk)
        {
            try
            {
                AppVm.CollectVm.ProgressText = "正在导入橱窗产品关键词...";
                // Product links come from the featured product list under the home page's base
                // URI.
                var list = this.GetCaseProducts(this.HomePageHtml.baseURI, this.HomePageHtml.html);
                // One cookie container is shared across all product page requests.
                var cookieContainer = new CookieContainer();
                KeywordBll kwbll = new KeywordBll();
                for (int i = 0; i < list.Count; i++)
                {
                    // The cancel request is checked before each product; a cancelled import
                    // returns without reporting 100.
                    if (wk.CancellationPending)
                        return;
                    var pro = ShopProductPage.Parse(NorrarenRequest.GetHtml(list[i], cookieContainer).html);
                    // Keyword1 is always imported. Keyword2 and Keyword3 are added only when
                    // ImportOnlyMainKeyword is off and each is non-empty and not already in the
                    // list.
                    List<string> lskeywords = new List<string>() { pro.Keyword1 };
                    if(!ImportOnlyMainKeyword)
                    {
                        if (!string.IsNullOrEmpty(pro.Keyword2) && !lskeywords.Contains(pro.Keyword2))
                            lskeywords.Add(pro.Keyword2);
                        if (!string.IsNullOrEmpty(pro.Keyword3) && !lskeywords.Contains(pro.Keyword3))
                            lskeywords.Add(pro.Keyword3);
                    }
                    try
                    {
                        // A failed insert for one product is logged, and the loop goes on with the
                        // next product.
                        kwbll.Insert(lskeywords);//导入关键词[已存在的关键词不导入]
                    }
                    catch(Exception ex)
                    {
                        LogWriter.WriteTextToLogFile("排名查询添加关键词", ex);
                    }
                    // Maps the loop onto the range 50 to 99 percent: with 4 products, i = 2
                    // reports 50 + 2/4 × 50 = 75.
                    wk.ReportProgress(50 + (int)((double)i / list.Count * 50));
                }
                wk.ReportProgress(100);
            }
            catch(Exception ex)
            {
                // Errors fetching or parsing pages end the import and are logged; Worker_DoWork
                // still reports 100 and returns true, because the company was already added.
                LogWriter.WriteTextToLogFile("采集关键词出错:", ex);
            }
        }
        private List<string> GetCaseProducts(string baseuri,string src)
        {
            List<string> list = new List<string>();
            string pageFormat = $"{baseuri}featureproductlist-{{0}}.html?isGallery=N";
            var page= NorrarenRequest.GetHtml(string.Format(pageFormat, 1));
            // Page 1 is fetched once to read the page count and is reused in the loop; pages 2 to
            // N are fetched as the loop reaches them.
            var pageNum=GetwpcCasePageCount(page.html);
            for (int i = 1; i <= pageNum; i++)
            {
                if(i>1)
                    page = NorrarenRequest.GetHtml(string.Format(pageFormat, i));
                list.AddRange(this.GetwpCaseItems(page.baseURI, page.html));
            }
            return list;
        }
        private List<string> GetwpCaseItems(string baseurl,string src)
        {
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(src);
            List<string> list =new List<string>();
            // The class must equal app-productsListView followed by one space, exactly. Each
            // list-item div contributes its product-title link, with the href appended to baseurl.
            // Missing nodes yield an empty list.
            HtmlNode node = document.DocumentNode.SelectSingleNode("//div[@class=\"app-productsListView \"]");
            if (node != null)
            {
                HtmlNodeCollection collection = node.SelectNodes("./div[contains(@class,\"list-item\")]");
                if (collection != null)
                {
                    foreach (var item in collection)
                    {
                        var link = item.SelectSingleNode("./div[@class=\"attr\"]/div[@class=\"product-title\"]/a");
                        if (link != null)
                        {
                            string url = baseurl + link.Attributes["href"].Value;
                            list.Add(url);
                        }
                    }

                }
            }
            return list;
        }
        /// <summary>
        /// 获取wpc橱窗产品页码
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private int GetwpcCasePageCount(string src)
        {
            // Reads the total from text such as "of 3 Page", giving 3; when no such text exists,
            // one page is assumed.
            var regex = new Regex(@"of [\d]+ Page", RegexOptions.IgnoreCase);
            if (regex.IsMatch(src))
                return Int32.Parse(Regex.Match(regex.Match(src).Value, @"[\d]+", RegexOptions.IgnoreCase).Value);
            else
                return 1;
        }
        /// <summary>
        /// Set by GetCompanyName only after the company is inserted, and read by
        /// GetWindowProductKeywords, which therefore has to run after it.
        /// </summary>
        public AliWebPage HomePageHtml { get; set; }
        private Dictionary<string, string> _error = new Dictionary<string, string>();

        /// <summary>
        /// True while any column has a validation message in _error.
        /// </summary>
        public bool HasError { get { return this._error.Keys.Count > 0; } }
        /// <summary>
        /// Receives the inserted company from CompanyBll.Insert.
        /// </summary>
        private Company company;
        private bool GetCompanyName()
        {
            string homepageurl = Url;
            if (!homepageurl.StartsWith("http"))
                homepageurl = string.Format("http://{0}", homepageurl);
            homepageurl = string.Format("http://{0}", new Uri(homepageurl).Host.ToLower());
            var home = NorrarenRequest.GetHtml(homepageurl);
            var retname = GetCompanyFromHomePage(home.html);
            // A page with no recognisable name gives false without an insert. An insert count
            // above zero counts as success.
            if (retname == null) return false;
            CompanyBll companybll = new CompanyBll();
            if (companybll.Insert(new Company(-1, retname, homepageurl), out company) > 0)
            {
                HomePageHtml = home;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取店铺名称
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        private string GetCompanyFromHomePage(string src)
        {
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(src);
            // Pages with a shopSign module are read from that module's JSON data. Other pages use
            // the first element whose class contains company-name, or else cp-name.
            if(src.Contains("module-title=\"shopSign\""))
            {
                return GetNamev2(document);
            }
            HtmlNode node = document.DocumentNode.SelectSingleNode("//*[contains(@class,\"company-name\")]");
            if (node == null)
                node = document.DocumentNode.SelectSingleNode("//*[contains(@class,\"cp-name\")]");
            if (node != null)
            {
                var name1 = node.InnerText.Trim().HtmlDecode();
                var name2 = node.Attributes.Contains("title") ? node.Attributes["title"].Value.Trim().HtmlDecode() : "";
                // When the element's text and title differ, the longer one wins; on equal length
                // the text is kept.
                if (name2 == "" || name1 == name2)
                    return name1;
                else
                {
                    LogWriter.WriteTextToLogFile("企业名称解析成功。", (string)null);
                    //获取长的那个
                    return name1.Length >= name2.Length ? name1 : name2;
                }
            }
            else
            {
                LogWriter.WriteTextToLogFile("企业名称解析失败。", (string)null);
                return null;
            }
        }

        private string GetNamev2(HtmlAgilityPack.HtmlDocument doc)
        {
            var node=doc.DocumentNode.SelectSingleNode("//*[@module-title=\"shopSign\"]");
            if(node!=null)
            {
                // module-data holds URL-decoded JSON; the name sits at
                // mds.moduleData.data.companyName, which the nested classes below map.
                var rawcontent= node.Attributes["module-data"].Value.Trim().UrlDecode();
                var json=JsonConvert.DeserializeObject<ShopSign>(rawcontent);
                return json.Mds.ModuleData.Data.Companyname;
            }
            return null;
        }
        /// <summary>
        /// JSON shapes for the shopSign module data; only the path to companyName is modelled.
        /// </summary>
        private class ShopSign
        {
            [JsonProperty("mds")]
            public Mds Mds { get; set; }
        }

        private class Mds
        {
            [JsonProperty("moduleData")]
            public ModuleData ModuleData { get; set; }
        }

        private class ModuleData
        {
            [JsonProperty("data")]
            public Data Data { get; set; }
        }

        private class Data
        {
            [JsonProperty("companyName")]
            public string Companyname { get; set; }
        }
    }
}
