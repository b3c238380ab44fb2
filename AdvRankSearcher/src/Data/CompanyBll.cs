using System.Data.SQLite;
using AdvRankSearcher.Model;
using PluginShareLib.Data;

namespace AdvRankSearcher.Data
{
    /// <summary>
    /// The rank search's companies in the main database.
    /// </summary>
    public class CompanyBll
    {
        private readonly MainDbBll _db = new MainDbBll();

        /// <summary>
        /// Stores the company and returns its new id, with the stored company.
        /// </summary>
        public long Insert(Company company, out Company stored)
        {
            var id = (long)_db.ExecuteScalar("insert into T_Company (Name, Url) values (@name, @url); select last_insert_rowid();",
                new[] { new SQLiteParameter("@name", company.Name), new SQLiteParameter("@url", company.Url) });
            stored = new Company(id, company.Name, company.Url);
            return id;
        }
    }
}
