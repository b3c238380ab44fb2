/*
 * Group categories with explicit values 0 to 4, used by IBatchManager.GroupType.
 */
namespace DraraLin.Plugin.Model
{
	public enum GroupTypes
	{
		Templat = 0,
		New = 1,
		Modify = 2,
		Trash = 3,
		Unknow = 4
	}
}
