/*
 * Orders IsaLogInfo objects by Date with the newest first.
 */
using System;
using System.Collections;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService
{
	public class IsaLogInfoComparer : IComparer
	{
		int IComparer.Compare(object x, object y)
		{
			// Requires the exact IsaLogInfo type for both arguments; a subclass or any other type
			// throws.
			if(x.GetType() == typeof(IsaLogInfo) && y.GetType() == typeof(IsaLogInfo))
			{
				IsaLogInfo logx = (IsaLogInfo)x;
				IsaLogInfo logy = (IsaLogInfo)y;
				// The arguments are swapped, so when x is earlier than y the result is positive
				// and x sorts after y.
				return DateTime.Compare(logy.Date, logx.Date);
			}
			
			throw new System.Exception("The comparer being used in not valid.");
		}
	}
}
