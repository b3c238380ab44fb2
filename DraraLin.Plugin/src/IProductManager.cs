/*
 * Contract for bulk operations on products identified by long ids, each taking a progress callback
 * with an int and an optional bool-returning function. It also exposes owner and update-date lists
 * as NameValue pairs.
 */
using Cylerex.Model.Comm;
using System.Collections.Generic;

namespace DraraLin.Plugin
{
    public interface IProductManager
    {
        string GetCsrf { get; }
        IEnumerable<NameValue> GetOwners();
        bool ChangeDisplayStatus(List<long> src, bool on, System.Action<int> progresscallback, System.Func<bool> requestexitcallback = null);
        bool ChangeOwner(List<long> src, string id, System.Action<int> progresscallback, System.Func<bool> requestexitcallback = null);
        bool ChangeGroup(List<long> src, long gid, System.Action<int> progresscallback, System.Func<bool> requestexitcallback = null);
        bool DeleteProducts(List<long> src, System.Action<int> progresscallback, System.Func<bool> requestexitcallback = null);
        /// <summary>
        /// Unlike the other bulk calls, this returns nothing and reports individual ids through
        /// failedcallback, which takes a long.
        /// </summary>
        void DownloadOnlineProduct(long gid, List<long> src, System.Action<int> progresscallback, System.Action<long> failedcallback, System.Func<bool> requestexitcallback = null);

        IEnumerable<NameValue> GetAllUpdateDate();
        IEnumerable<NameValue> GetOwnerList();
    }
}
