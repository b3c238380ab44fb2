/*
 * Contract for a batch view that reloads its tree or data and reports its selection, group,
 * connection string and GroupTypes.
 */
using System.Collections.Generic;
using DraraLin.Plugin.Model;

namespace DraraLin.Plugin
{
    public interface IBatchManager
    {
        void ReloadBatchTree(string groupName);
        void ReLoadBatchTree();
        List<string> GetSelectionIdList();
        long GetSelectedGroupId();
        string GetConnectionString();
        void ReloadData();
        GroupTypes GroupType { get; }
    }
}
