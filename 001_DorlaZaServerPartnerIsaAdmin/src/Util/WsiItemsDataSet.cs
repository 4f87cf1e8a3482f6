/*
 * Keeps an in-memory DataSet with one table, "WSI", whose rows pair an item name and an optional
 * description with a required enabled flag, exposed through GridDataSet. The constructor builds
 * the table from three typed columns and accepts it empty. Callers then add rows one at a time
 * with AddWSIItem and empty the table with Clear. Clear ends in AcceptChanges, but rows from
 * AddWSIItem stay in the Added state until AcceptChanges is called.
 */
using System;
using System.Data;

namespace DorlaZa.Server.Partner.Isa.Admin.Util
{
	public class WsiItemsDataSet
	{
		/// <summary>
		/// Position of wsiEnabled in the constructor's column array: 0 is WSIItem, 1 is WSIDesc, 2
		/// is wsiEnabled.
		/// </summary>
		private const int enableTestIndex = 2;

		private DataSet _dsInfo =  null;
		public DataSet GridDataSet 
		{
			get 
			{
				return _dsInfo;
			}
		}
    
		/// <summary>
		/// ctor
		/// </summary>
		public WsiItemsDataSet() 
		{
			DataColumn[] dclA;
			DataTable    tblT;
			// Build Infos table.
			dclA = new DataColumn[]
			{
				dclBuildDataColumn("WSIItem", "WSIItem", "System.String"),
				dclBuildDataColumn("WSIDesc", "WSIDesc", "System.String"),
				dclBuildDataColumn("wsiEnabled", "wsiEnabled", "System.Boolean")
			};
			// Only the enabled flag refuses DBNull; the description column accepts it, which
			// AddWSIItem relies on when no description is given.
			dclA[ENABLE_TEST_INDEX].AllowDBNull = false;
			// The empty index name means no primary key or auto-increment column is set up for
			// this table.
			tblT = tblBuildTable("WSI", dclA, "");
			// Attach table to the dataset...		
			_dsInfo = new System.Data.DataSet("dsInfo");
            _dsInfo.Tables.AddRange(new DataTable[] {tblT});
			// Starts the set with no pending changes.
			_dsInfo.AcceptChanges();
		}
		
		private DataColumn dclBuildDataColumn(string strName, string strCaption, string strType) 
		{
			DataColumn dcl;
			Type       tp;
			tp = System.Type.GetType(strType);
			// A type name that does not resolve gives null instead of a column.
			if (tp == null) return null;
			dcl = new DataColumn(strName, tp);
			dcl.ReadOnly = false;
			dcl.Caption = strCaption;
			return dcl;
		}
		
		/// <summary>
		/// tblBuildTable        local function
		/// </summary>
		/// <param name="strTableName"></param>
		/// <param name="dclA"></param>
		/// <param name="strIndex"></param>
		/// <returns></returns>
		private DataTable tblBuildTable(string strTableName, DataColumn[] dclA, string strIndex) 
		{
			DataTable tbl;
			DataColumn dclIndex;
			
			tbl = new DataTable(strTableName);
			tbl.Columns.AddRange(dclA);
			// With a non-empty name, that column becomes a unique auto-incrementing primary key
			// counting 1, 2, 3. If setting it up throws, the exception is caught and the table is
			// returned without a key.
			if (strIndex.Length > 0) 
			{
				try 
				{
					dclIndex                      = tbl.Columns[strIndex];
					dclIndex.AllowDBNull      = false;
					dclIndex.Unique           = true;
					dclIndex.AutoIncrement    = true;
					dclIndex.AutoIncrementSeed = 1;
					dclIndex.AutoIncrementStep = 1;
					tbl.PrimaryKey            = new DataColumn[] { dclIndex };
				}
				catch 
				{}
			}
			return tbl;             
		}

		private DataRow drwAddRow(DataTable tblTable, object[] objA) 
		{
			DataRow row = tblTable.NewRow();
			if (tblTable.PrimaryKey != null && tblTable.PrimaryKey.Length > 0) 
			{
				DataColumn dcl = tblTable.PrimaryKey[0];
				// A new row already holds the next auto-increment value, so it is copied into objA
				// at the key's position before ItemArray is assigned. This keeps the generated key
				// instead of whatever the caller passed, and changes the caller's array.
				if (dcl.AutoIncrement) 
				{
					int iIndex = tblTable.Columns.IndexOf(dcl.ColumnName);
					objA[iIndex] = row.ItemArray[iIndex];
				}
			}
			row.ItemArray = objA;
			tblTable.Rows.Add(row);
			return row;
		}
        
		public void Clear() 
		{
			_dsInfo.Tables["WSI"].Rows.Clear();
			_dsInfo.AcceptChanges();
		}
        
		public void AddWSIItem(string wsiName, string wsiDesc, bool enabled)
		{
			// A null description is stored as DBNull.
			if(wsiDesc == null)
			{
				drwAddRow(_dsInfo.Tables["WSI"], new object[] {wsiName, System.DBNull.Value, enabled});
			}
			else
			{
				drwAddRow(_dsInfo.Tables["WSI"], new object[] {wsiName, wsiDesc, enabled});
			}
		}
		public void AcceptChanges() 
		{
			_dsInfo.AcceptChanges();
		}

		public int ENABLE_TEST_INDEX
		{
			get
			{
				return enableTestIndex;
			}
		}
	}
}
