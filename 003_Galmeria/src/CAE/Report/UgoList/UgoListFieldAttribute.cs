/*
 * Marks fields of the UgoList report, adding nothing beyond ItemAttribute.
 */
using Galmeria.Data;
using Galmeria.Reflection;

namespace Galmeria.CAE.Report.UgoList
{
	public class UgoListFieldAttribute : ItemAttribute
	{
		public UgoListFieldAttribute()
			: base()
		{

		}
        
    }
}
