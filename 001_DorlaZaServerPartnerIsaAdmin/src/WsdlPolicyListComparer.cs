/*
 * Orders rows by the trimmed text of subitem 1, the name column, using string CompareTo; for
 * example " Alpha" and "Alpha" compare as equal. Two nulls return 0 and a single null returns -1.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace DorlaZa.Server.Partner.Isa.Admin
{
	/// <summary>
	/// WSDL Servies List Comparer
	/// </summary>
	public class WsdlPolicyListComparer : IComparer
	{
		int IComparer.Compare(Object x, Object y)
		{
			System.Windows.Forms.ListViewItem itemX = (System.Windows.Forms.ListViewItem) x;
			System.Windows.Forms.ListViewItem itemY = (System.Windows.Forms.ListViewItem) y;

			if(x != null && y != null)
			{
				if(itemX.SubItems[1].Text.Trim().Equals(itemY.SubItems[1].Text.Trim()))
					return 0;
				else
					return itemX.SubItems[1].Text.Trim().CompareTo(itemY.SubItems[1].Text.Trim());
			}
			
			else if (x == null && y == null)
				return 0;
			
			return -1;
		}
	}
}
