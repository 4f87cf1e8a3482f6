/*
 * Holds the name, date and file name of one log entry without checking the values;
 * IsaLogInfoComparer sorts these entries by Date.
 */
using System;

namespace DorlaZa.Server.Partner.Isa.Admin.XWallConfigService
{
	public class IsaLogInfo
	{
		private string name;
		private DateTime date;
		private string fileName;

		public IsaLogInfo()
		{
		}
		public string Name
		{
			set
			{
				name=value;
			}
			get
			{
				return name;
			}
		}
		public DateTime Date
		{
			set
			{
				date=value;
			}
			get
			{
				return date;
			}
		}
		public string FileName
		{
			set
			{
				fileName=value;
			}

			get
			{
				return fileName;
			}
		}
	}
}
