/*
 * Compares two IsaWsdlPolicyItem objects for equality by trimmed name: it returns 0 when the names
 * match or both are null, and -1 in every other case.
 */
using System;
using System.Collections;

namespace DorlaZa.Server.Partner.Isa.Admin
{
	/// <summary>
	/// Summary description for WsdlPolicyComparer.
	/// </summary>
	public class WsdlPolicyComparer : IComparer
	{
		int IComparer.Compare(Object x, Object y)
		{
			if(x != null && y != null)
			{
				if(((DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlPolicyItem)x).name.Trim().Equals((((DorlaZa.Server.Partner.Isa.Admin.XWallConfigService.IsaWsdlPolicyItem)y).name.Trim())))
					return 0;
				else
					return -1;
			}
			
			else if (x == null && y == null)
				return 0;
			
			return -1;
		}
	}
}
