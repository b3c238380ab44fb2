using System.Data.SQLite;

namespace AdvProductParser.Util
{
    /// <summary>
    /// SQL function getmodel(pattr): the model number in a product's attribute JSON, as
    /// ItemAttrHelper.GetModel reads it. WinFixer's repair statement calls it.
    /// </summary>
    [SQLiteFunction(Name = "getmodel", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class GetModelFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            return ItemAttrHelper.GetModel(args[0] as string);
        }
    }
}
