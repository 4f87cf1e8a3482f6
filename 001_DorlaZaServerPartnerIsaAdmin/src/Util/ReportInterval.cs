/*
 * Pairs a start and an end DateTime as two public, freely settable fields.
 */
using System;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class ReportInterval
	{
		public DateTime start;
		public DateTime end;
		
		public ReportInterval()
		{
		}
	}
}
