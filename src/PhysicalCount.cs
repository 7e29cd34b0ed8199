/*
 * Keeps one user's physical inventory count: the chosen count group, plus the single item row
 * currently being counted. These are held in in-memory DataTables that pages can bind through
 * their views. Each database method opens its own OleDb connection from the DataPath app setting.
 * The expected order is assignIdCount to fix idCount, then AddItem or FindItem to load one item of
 * that group into CountDetail, then updateCountDetailDbf. That last method reads the loaded row to
 * decide whether to add to or replace the stored count.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;

namespace norvalor
{
	public class PhysicalCount
	{
		/// <summary>
		/// Stays 0 until assignIdCount runs; every count detail query and update is filtered by
		/// this value.
		/// </summary>
		private int idCount;
		private DataTable countGroup;
		private DataView countGroupView;
		private DataTable countDetail;
		private DataView countDetailView;
		private DataTable itemCode;
		private DataView itemCodeView;
        /// <summary>
        /// True only when the PhyiscalCountShowQoH setting reads TRUE in any letter case; read once
        /// per instance, at construction.
        /// </summary>
        internal bool lPhyiscalCountShowQoH = ConfigurationSettings.AppSettings["PhyiscalCountShowQoH"].ToUpper() == "TRUE";
        
		public int IdCount
		{
			get
			{
				return idCount;
			}
		}

		public DataTable CountGroup
		{
			get
			{
				return countGroup;
			}
		}

		public DataView CountGroupView
		{
			get
			{
				return countGroupView;
			}
		}

		public DataTable CountDetail
		{
			get
			{
				return countDetail;
			}
		}

		public DataView CountDetailView
		{
			get
			{
				return countDetailView;
			}
		}

		public DataTable ItemCode
		{
			get
			{
				return itemCode;
			}
		}

		public DataView ItemCodeView
		{
			get
			{
				return itemCodeView;
			}
		}

		/// <summary>
		/// Columns given no type hold strings; qoh, price1 and qohcount are decimal and countflag
		/// is boolean, so values copied into them must convert to those types.
		/// </summary>
		public PhysicalCount()
		{
			idCount = 0;
			countGroup = new DataTable();	// Create a Count Group Table.
			countGroup.Columns.Add("id_count");
			countGroup.Columns.Add("name");
			countGroup.Columns.Add("filter");

			countGroupView = new DataView( countGroup );	// Create a view for the Count Gropup table.

			countDetail = new DataTable();	// Create a Count Detail Table.
			countDetail.Columns.Add("id_cntdtl");
			countDetail.Columns.Add("id_count");
			countDetail.Columns.Add("itemcode");
			countDetail.Columns.Add("desc1");
			countDetail.Columns.Add("desc2");
			countDetail.Columns.Add("style");
			countDetail.Columns.Add("class");
			countDetail.Columns.Add("qoh", System.Type.GetType("System.Decimal") );
			countDetail.Columns.Add("price1", System.Type.GetType("System.Decimal") );
			countDetail.Columns.Add("qohcount", System.Type.GetType("System.Decimal") );
			countDetail.Columns.Add("countflag", System.Type.GetType("System.Boolean") );

			countDetailView = new DataView( countDetail );	// Create a view for the Count Detail Table.

			itemCode = new DataTable();	// Create an Item Code Table.
			itemCode.Columns.Add("itemcode");

			itemCodeView = new DataView( itemCode );	// Create a view for the ItemCode Table.
			// Keeps ItemCodeView ordered by item code whatever order rows are added in.
			itemCodeView.Sort = "itemcode";
		}

		/// <summary>
		/// Appends every row of the count table, ordered by name, to CountGroup without clearing it
		/// first, and returns a prompt for the user; with no rows it appends nothing and returns
		/// "No Groups Found".
		/// </summary>
		public string getCountGroups()
		{
			OleDbConnection conn = new OleDbConnection();
			OleDbDataAdapter cmd;
			DataSet ds = new DataSet();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			cmd = new OleDbDataAdapter("select * from count order by name", conn);
			cmd.Fill(ds, "CountGroup");		// Retrieve all count groups.
			if( ds.Tables["countGroup"].Rows.Count < 1 )
			{
				return "No Groups Found";
			}
			for( int i = 0; i < ds.Tables["countGroup"].Rows.Count; i++ )
			{
				DataRowView curRow;
				DataRow row;

				curRow = ds.Tables["CountGroup"].DefaultView[i];
				row = countGroup.NewRow();
				row["id_Count"] = curRow["id_count"];
				row["name"] = curRow["name"];
				row["filter"] = curRow["filter"];
				countGroup.Rows.Add( row );
			}
			return "Please select a group to count on.";
		}
		
		public void clearCountGroups()
		{
			countGroup.Clear();
		}

		public void clearCountDetail()
		{
			countDetail.Clear();
		}

		/// <summary>
		/// Records one scan of an item in the current count group; returns an empty string on
		/// success or a message for the user.
		/// </summary>
		public string AddItem( string itemCode )
		{
			decimal scannedCount = 0;
			// CountDetail holds only the latest item, so it is emptied before the lookup; on any
			// failure below it stays empty.
			countDetail.Clear();

			OleDbConnection conn = new OleDbConnection();
			OleDbDataAdapter cmd;
			DataSet ds = new DataSet();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			
			// We need to know if we need to add a item not in this count group to countdetail.dbf
			cmd = new OleDbDataAdapter("select cd.id_cntdtl, cd.id_count, cd.itemcode, cd.desc1, cd.desc2, cd.style, cd.class, cd.price1, cd.qohcount, cd.countflag, iif( c.postdiff, cd.qoh, i.qoh ) as qoh from countdetail as cd left join item as i on cd.id_item == i.id_item left join count as c on cd.id_count = c.id_count where cd.id_item in ( select id_item from itemcode where upper( alltrim( itemcode ) ) == ? ) and cd.id_count = "+idCount, conn);
			cmd.SelectCommand.Parameters.AddWithValue("itemcode", itemCode.ToUpper());
			cmd.Fill(ds, "CountDetail");		// Retrieve all count detail.
			// No row means either the code is unknown everywhere or the item lies outside this
			// group; IsItemInItemCode tells the two apart, and the code is HTML-encoded in the
			// message.
			if( ds.Tables["countDetail"].Rows.Count < 1 )
			{
				if( IsItemInItemCode(itemCode).Equals(false) )
				{
					return "ERROR: ItemCode "+System.Web.HttpUtility.HtmlEncode(itemCode)+" does not exist in the system.";
				}
				return "Item not in your count group.";
			}

			DataRowView curRow;
			DataRow row;

			curRow = ds.Tables["CountDetail"].DefaultView[0];
			row = countDetail.NewRow();
			// Only the first matching row is used. An item already counted gets one added to its
			// stored count, e.g. qohcount 4 becomes 5; an uncounted item starts at 1, replacing
			// the stored value.
			if( curRow["countflag"].Equals(true)	) 
			{
				scannedCount = scannedCountDetailDbf( true, curRow["itemcode"].ToString(), Convert.ToDecimal( curRow["qohCount"].ToString() ) );
			}
			else
			{
				scannedCount = scannedCountDetailDbf( false, curRow["itemcode"].ToString(), 0 );
			}

			row["id_cntdtl"] = curRow["id_cntdtl"].ToString();
			row["id_count"] = curRow["id_count"].ToString();
			row["itemcode"] = curRow["itemcode"].ToString();
			row["desc1"] = curRow["desc1"].ToString();
			row["desc2"] = curRow["desc2"].ToString();
			row["style"] = curRow["style"].ToString();
			row["class"] = curRow["class"].ToString();
			row["price1"] = Convert.ToDecimal( curRow["price1"].ToString() );
			row["qoh"] = Convert.ToDecimal( curRow["qoh"].ToString() );
			// The count shown is the value scannedCountDetailDbf returned, not one read back from
			// the database, and countflag is set true to match what was written.
			row["qohcount"] = scannedCount;
			row["countflag"] = true;
			countDetail.Rows.Add( row );
			
			return "";
		}

		/// <summary>
		/// Same lookup and messages as AddItem but read-only: the row is copied with its stored
		/// count and flag unchanged.
		/// </summary>
		public string FindItem( string itemCode )
		{
			countDetail.Clear();
			OleDbConnection conn = new OleDbConnection();
			OleDbDataAdapter cmd;
			DataSet ds = new DataSet();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			cmd = new OleDbDataAdapter("select cd.id_cntdtl, cd.id_count, cd.itemcode, cd.desc1, cd.desc2, cd.style, cd.class, cd.price1, cd.qohcount, cd.countflag, iif( c.postdiff, cd.qoh, i.qoh ) as qoh from countdetail as cd left join item as i on cd.id_item == i.id_item left join count as c on cd.id_count = c.id_count where cd.id_item in ( select id_item from itemcode where upper( alltrim( itemcode ) ) == ? ) and cd.id_count = "+idCount, conn);
			cmd.SelectCommand.Parameters.AddWithValue("itemcode", itemCode.ToUpper());
			cmd.Fill(ds, "CountDetail");		// Retrieve all count detail.
			if( ds.Tables["countDetail"].Rows.Count < 1 )
			{
				if( IsItemInItemCode(itemCode).Equals(false) )
				{
					return "ERROR: ItemCode "+System.Web.HttpUtility.HtmlEncode(itemCode)+" does not exist in the system.";
				}
				return "Item not in your count group.";
			}

			DataRowView curRow;
			DataRow row;

			curRow = ds.Tables["CountDetail"].DefaultView[0];
			row = countDetail.NewRow();
			row["id_cntdtl"] = curRow["id_cntdtl"].ToString();
			row["id_count"] = curRow["id_count"].ToString();
			row["itemcode"] = curRow["itemcode"].ToString();
			row["desc1"] = curRow["desc1"].ToString();
			row["desc2"] = curRow["desc2"].ToString();
			row["style"] = curRow["style"].ToString();
			row["class"] = curRow["class"].ToString();
			row["price1"] = Convert.ToDecimal( curRow["price1"].ToString() );
			row["qoh"] = Convert.ToDecimal( curRow["qoh"].ToString() );
			row["qohcount"] = Convert.ToDecimal( curRow["qohCount"].ToString() );
			row["countflag"] = Convert.ToBoolean( curRow["countflag"].ToString() );
			countDetail.Rows.Add( row );

			return "";
		}

		/// <summary>
		/// countGroupRow is a zero-based position in CountGroup after getCountGroups appends the
		/// name-ordered groups, with any rows already there coming first; the table is cleared
		/// afterwards, so it is empty once a group is chosen.
		/// </summary>
		public void assignIdCount( int countGroupRow )
		{
			getCountGroups();

			DataRow row = countGroup.Rows[countGroupRow];
			idCount = Convert.ToInt32( row["id_count"].ToString() );
			clearCountGroups();
		}

		/// <summary>
		/// Needs CountDetail row 0 loaded by AddItem or FindItem for the same item, or Rows[0]
		/// throws. A counted item gets countValue added, e.g. 3 plus 2 gives 5; an uncounted one
		/// has its count replaced by countValue. countflag becomes true either way, on every row of
		/// this group with that code.
		/// </summary>
		public void updateCountDetailDbf( double countValue, string itemCode )
		{
			string cmdStr = "";

			DataRow curRow = countDetail.Rows[0];
			OleDbConnection conn = new OleDbConnection();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			if( Convert.ToBoolean( curRow["countflag"].ToString() ).Equals(true) )
			{
				cmdStr = "update countdetail set qohcount = qohcount + "+countValue.ToString()+", countflag = .T. where alltrim( upper( itemcode ) ) == ? and id_count = "+idCount.ToString();
			}
			else
			{
				cmdStr = "update countdetail set qohcount = "+countValue.ToString()+", countflag = .T. where alltrim( upper( itemcode ) ) == ? and id_count = "+idCount.ToString();
			}
			OleDbCommand cmd = new OleDbCommand( cmdStr, conn );
			// Only the stored code is trimmed in the comparison; the argument is upper-cased but
			// not trimmed.
			cmd.Parameters.AddWithValue("itemcode", itemCode.ToUpper());
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Writes the new count as a literal computed from curQohCount rather than from the stored
		/// value, and returns it: addOne with 4 writes and returns 5, otherwise 1 is written and
		/// returned.
		/// </summary>
		public decimal scannedCountDetailDbf( bool addOne, string itemCode, decimal curQohCount )
		{
			string cmdStr = "";
			decimal retVal = 0;
			OleDbConnection conn = new OleDbConnection();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

			if( addOne.Equals(true) )
			{
				cmdStr = "update countdetail set qohcount = "+(curQohCount + 1)+", countflag = .T. where alltrim( upper( itemcode ) ) == ? and id_count = "+idCount.ToString();
				retVal = curQohCount + 1;
			}
			else
			{
				cmdStr = "update countdetail set qohcount = 1, countflag = .T. where alltrim( upper( itemcode ) ) == ? and id_count = "+idCount.ToString();
				retVal = 1;
			}
			OleDbCommand cmd = new OleDbCommand( cmdStr, conn );
			// Here the argument is trimmed as well as upper-cased before matching.
			cmd.Parameters.AddWithValue("itemcode", itemCode.ToUpper().Trim());
			conn.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				conn.Close();
			}
			return retVal;
		}

		/// <summary>
		/// True when at least one itemcode row matches after the stored code is trimmed and
		/// upper-cased; the result table name CountDetail applies only inside this local DataSet.
		/// </summary>
		public bool IsItemInItemCode( string itemCode )
		{
			bool retVal = true;
			OleDbConnection conn = new OleDbConnection();
			OleDbDataAdapter cmd;
			DataSet ds = new DataSet();
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			cmd = new OleDbDataAdapter( "select * from itemcode where alltrim( upper( itemcode ) ) == ?", conn );
			cmd.SelectCommand.Parameters.AddWithValue("itemcode", itemCode.ToUpper());
			cmd.Fill(ds, "CountDetail");		// Retrieve all count detail.
			if( ds.Tables["countDetail"].Rows.Count < 1 )
			{
				retVal = false;
			}
			return retVal;
		}
	}
}
