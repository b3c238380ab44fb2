using System.Collections.Generic;
using System.Data.SQLite;
using PluginShareLib.Data;

namespace AdvRankSearcher.Data
{
    /// <summary>
    /// The rank search's keywords in the main database.
    /// </summary>
    public class KeywordBll
    {
        private readonly MainDbBll _db = new MainDbBll();

        /// <summary>
        /// Stores the keywords that are not stored yet (blank ones are no keywords) and returns
        /// how many were new.
        /// </summary>
        public int Insert(List<string> keywords)
        {
            var count = 0;
            foreach (var keyword in keywords)
            {
                if (string.IsNullOrWhiteSpace(keyword))
                    continue;
                count += _db.ExecuteSql("insert or ignore into T_Keyword (Keyword) values (@keyword)",
                    new[] { new SQLiteParameter("@keyword", keyword.Trim()) });
            }
            return count;
        }
    }
}
