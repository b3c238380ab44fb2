/*
 * Fetches and reshapes Alibaba category attribute JSON. GetCatString posts a category id with the
 * session's token and deserializes the reply, then merges its two attribute arrays through
 * BuildAttr. FixPattr relabels "Model Number", and GetModel reads the model value back out of
 * attribute JSON.
 */
using AdvProductParser.Model;
using DraraLin.Infrastructure;
using DraraLin.Infrastructure.HTML;
using DraraLin.Infrastructure.Util;
using Newtonsoft.Json;
using PluginShareLib.Model.Products;
using System;
using System.Linq;
using System.Net;
using DraraLin.Infrastructure.Common;

namespace AdvProductParser.Util
{
    public static class ItemAttrHelper
    {
        public static string GetCatString(string cid, CookieContainer session)
        {
            if (string.IsNullOrEmpty(cid))
                throw new Exception("无法读取产品属性,类目编号不能为空。");
            string url = ApiUrls.GetApi("hz-productposting.alibaba.com/product/selectedCategoryAjax.htm", true, true);
            url = CTokenHelper.AppendToken(url, session);
            // The time field is a random fraction whose generator is seeded from the current
            // millisecond.
            string postdata = "action=selected_category_ajax_action&event_submit_do_selected_category=anything&_fmp.se._0.c=" + cid
                + "&time=" + new Random(DateTime.Now.Millisecond).NextDouble();
            AliWebPage wp = NorrarenRequest.GetHtml(url, session, postdata);
            // A cheap substring test before deserializing; both this test and a false Success flag
            // end at the same exception below.
            if (wp.html.Contains("success"))
            {
                ProductAttrResult jsonobj = JsonConvert.DeserializeObject<ProductAttrResult>(wp.html.Trim());
                if (jsonobj.Success)
                {
                        return BuildAttr(jsonobj);
                }
            }
            throw new Exception("无法读取产品属性");
        }


        private static string BuildAttr(ProductAttrResult jsonobj)
        {
            if (!string.IsNullOrEmpty(jsonobj.BindAttrjson) && jsonobj.BindAttrjson != "[]")
            {
                // Joins two JSON arrays by text: ItemAttrjson "[a,b]" with BindAttrjson "[c]"
                // gives "[a,b" + "," + "c]" = "[a,b,c]".
                return jsonobj.ItemAttrjson.Substring(0, jsonobj.ItemAttrjson.Length - 1) + "," + jsonobj.BindAttrjson.Substring(1, jsonobj.BindAttrjson.Length - 1);
            }
            else
            {
                return jsonobj.ItemAttrjson;
            }
        }

        public static string FixPattr(string json)
        {
            if (json.Contains("Model Number"))
            {
                return json.Replace("Model Number","型号");
            }
            return json;
        }


        public static string GetModel(string json)
        {
            try
            {
                if (string.IsNullOrEmpty(json))
                    return "";
                var attrs = JsonConvert.DeserializeObject<SysAttrData[]>(json);
                // Takes the first attribute labelled "型号" or "产品编号" that has at least one node and
                // returns that node's value, else "".
                var attr = attrs.FirstOrDefault(t => (t.data.value == "型号" || t.data.value == "产品编号") && t.nodes != null && t.nodes.Length > 0);
                return attr != null ? attr.nodes[0].data.value : "";
              
            }
            catch (Exception ex)
            {
                // Parse errors are logged and give "", the same result as a missing model.
                LogWriter.WriteTextToLogFile(string.Format("获取型号数据错误,json:{0}", json), ex);
                return string.Empty;
            }
        }
    }
}
