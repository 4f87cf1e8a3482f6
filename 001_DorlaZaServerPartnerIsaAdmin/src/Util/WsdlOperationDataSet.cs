/*
 * Holds a DataSet with two tables, Group and Op, and exposes it through GridDataSet. The
 * constructor builds both tables from typed columns with dclBuildDataColumn and tblBuildTable,
 * then commits the empty schema. Callers fill rows with AddACL and AddOperation, which both go
 * through drwAddRow, and then call AcceptChanges to mark the rows unchanged. Clear empties both
 * tables and commits in one step.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace DorlaZa.Server.Partner.Isa.Admin.Util {
    public class WsdlOperationDataSet
    {
        private DataSet       _dsInfo;

        /// <summary>
        /// Returns the DataSet object itself, so a bound grid edits the same rows this class adds.
        /// </summary>
        public DataSet GridDataSet
        {
            get
            {
                return _dsInfo;
            }
        }

        public WsdlOperationDataSet()
        {            
            DataColumn[] dclAcl = {  // group list
                                              dclBuildDataColumn( "AclId"      , "AclId"     , "System.String" ),
                                              dclBuildDataColumn( "AclName"    , "Name"      , "System.String" ),
                                              dclBuildDataColumn( "AclIndex"   , "AclIndex"  , "System.Int32"  )
                                          };
            DataColumn[] dclOp = {  // operation list
                                              dclBuildDataColumn( "OpIndex"    , "#"       , "System.Int32"    ),
                                              dclBuildDataColumn( "OpName"     , "Name"    , "System.String"   ),
                                              dclBuildDataColumn( "OpAclId"    , "Group"   , "System.String"   ),
                                              dclBuildDataColumn( "OpEnabled"  , "Enabled" , "System.Boolean"  ) 
                                          };
            // Only OpEnabled rejects DBNull; OpAclId stays nullable so AddOperation can store
            // DBNull for an operation with no group.
            dclOp[3].AllowDBNull = false;

            // An empty index name skips the primary-key branch, so neither table gets a key and
            // drwAddRow stores every value as given.
            DataTable tblAcl = tblBuildTable("Group", dclAcl, "");
            DataTable tblOp  = tblBuildTable("Op"   , dclOp , "");

            //Instantiate the dataset variable.
            this._dsInfo = new DataSet("dsInfo");
            this._dsInfo.Tables.AddRange(new DataTable[]{ tblAcl, tblOp });
            // Commits the new schema so both tables start with no pending changes.
            this._dsInfo.AcceptChanges();
        }

// Table and Column Builders ///////////////////////////////////////////

        DataColumn dclBuildDataColumn(string strName, string strCaption, string strType)
        {
            // Create a new DataColumn using the suppled name and type.
            Type tTypeToAdd   = Type.GetType(strType);

            // A type name that does not resolve gives null instead of a column.
            if (tTypeToAdd == null) {
                return null;
            }

            DataColumn clmColumn  = new DataColumn(strName, tTypeToAdd); 
            clmColumn.ReadOnly    = false;
            clmColumn.Caption = strCaption;

            return clmColumn;
        }

        DataTable tblBuildTable(string strTableName, 
            DataColumn[] dclA,
            string strIndex
            )
        {
            // Create a new DataTable using the specified name and columns.
            DataTable tblTable = new DataTable( strTableName );
            tblTable.Columns.AddRange(dclA);

            // Add a primary key
            if (strIndex.Length > 0) 
            {
                // If strIndex names no column, the indexer returns null, the first property set
                // throws, and the empty catch returns the table without a key.
                try 
                {
                    DataColumn dclPK         = tblTable.Columns[strIndex];
                    dclPK.AllowDBNull        = false;      // Always set to false for primary
                    dclPK.Unique             = true;       // Always set to true for primary
                    // With seed 1 and step 1, the key column numbers new rows 1, 2, 3 in the order
                    // they are created.
                    dclPK.AutoIncrement      = true;
                    dclPK.AutoIncrementSeed  = 1;
                    dclPK.AutoIncrementStep  = 1;
                    DataColumn[] aclPrimary = new DataColumn[]{dclPK};
                    tblTable.PrimaryKey      = aclPrimary;
                } 
                catch 
                {
                }
            }
            return tblTable;
        }

        DataRow drwAddRow(DataTable tblTable, object[] objA)
        {
            // Create a new DataRow.
            DataRow drwRow = tblTable.NewRow();

            // must remove the primary key item if it's an autoincrement
            if ((tblTable.PrimaryKey != null) && (tblTable.PrimaryKey.Length > 0))
            {
                DataColumn clm = tblTable.PrimaryKey[0];
                if (clm.AutoIncrement)
                {
                    int colindex = tblTable.Columns.IndexOf(clm.ColumnName);
                    // Copies the auto-number already placed in the new row over the caller's value
                    // at that index, so the key comes from the table, and the caller's array is
                    // changed in place. For a key at column 0 with seed 1, the first row gets 1
                    // whatever objA[0] held.
                    objA[colindex] = drwRow.ItemArray[colindex];
               }
            }

            // Assign the new row the values from the object array.
            drwRow.ItemArray            = objA;

            // Add the new row to the DataRowCollection.
            tblTable.Rows.Add(drwRow);

            // The row stays in the Added state until AcceptChanges runs.
            return drwRow;
        }

        public void Clear()
        {
            // Empties both tables, then commits so the DataSet reports no pending changes.
            _dsInfo.Tables["Op"].Rows.Clear();
            _dsInfo.Tables["Group"].Rows.Clear();
            _dsInfo.AcceptChanges();
        }

        public void AddOperation(int id, string name, string aclName, bool enabled)
        {
            // A null group becomes DBNull, which OpAclId allows, and because enabled is a bool,
            // the non-null rule on OpEnabled always holds here.
            if (aclName == null)
                drwAddRow( _dsInfo.Tables["Op"], new object[]{ id, name, System.DBNull.Value, enabled} );
            else
                drwAddRow( _dsInfo.Tables["Op"], new object[]{ id, name, aclName, enabled} );
        }

        public void AddACL(string aclName)
        {
            // The name is stored as both AclId and AclName, and AclIndex is set to 0.
            drwAddRow( _dsInfo.Tables["Group"], new object[]{ aclName, aclName, 0} );
        }

        public void AcceptChanges()
        {
            // Marks every added row unchanged, so call it after a batch of AddACL and AddOperation
            // calls.
            _dsInfo.AcceptChanges();
        }
    }
}
