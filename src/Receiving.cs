/*
 * Holds receiving-order state for one session. asnCtlg stores the chosen order header, and its row
 * 0 is the one used. asnCtlgTemp stores vendor and id pairs in the same order as a selection list.
 * The string fields hold the current vendor filter and selection. updateAsnCtlg inserts row 0 of
 * asnCtlg into the asnctlg table, reads back the newest id for that vendor and PO, stores it in
 * row 0 and returns it as text.
 */
namespace norvalor
{
    using System.Data;

    using System.Data.OleDb;

    using System.Configuration;

    /// <summary>
    /// Summary description for Receiving.
    /// </summary>
    public class Receiving
    {
	    internal int nScan;
	    internal int pnId_ASNCtlg;

	    /// <summary>
	    /// The views are created once over their tables and stay bound to them, because the clear
	    /// methods remove rows but not columns.
	    /// </summary>
	    private DataTable asnCtlg;
	    private DataView asnCtlgView;
		private DataTable asnCtlgTemp;
		private DataView asnCtlgTempView;

	    public DataTable AsnCtlg
	    {
		    get {return asnCtlg;}
	    }

	    public DataView AsnCtlgView
	    {
		    get {return asnCtlgView;}
	    }

		public DataTable AsnCtlgTemp
		{
			get {return asnCtlgTemp;}
		}

		public DataView AsnCtlgTempView
		{
			get {return asnCtlgTempView;}
		}

		internal string cVendorFilter="";
		internal string pcPOSelected = "";
		internal string pcVendor = "";

        public Receiving()
        {
		    // Columns added by name only are string columns, so every value here is kept as text.
		    asnCtlg = new DataTable();
		    asnCtlg.Columns.Add("id_asnctlg");
		    asnCtlg.Columns.Add("id_vend");
		    asnCtlg.Columns.Add("storeno");
		    asnCtlg.Columns.Add("pono");
		    asnCtlg.Columns.Add("vendor");
		    asnCtlg.Columns.Add("shipdate");
		    asnCtlg.Columns.Add("invdate");
		    asnCtlg.Columns.Add("duedate");
		    asnCtlg.Columns.Add("terms");
		    asnCtlg.Columns.Add("editype");
		    asnCtlg.Columns.Add("custid");
		    asnCtlg.Columns.Add("venddisc");
		    asnCtlg.Columns.Add("total");
		    asnCtlg.Columns.Add("totfrght");
		    asnCtlg.Columns.Add("totdisc");
		    asnCtlg.Columns.Add("refno");
		    asnCtlg.Columns.Add("fdate");
		    asnCtlg.Columns.Add("ldate");
		    asnCtlg.Columns.Add("invoiceno");
		    asnCtlgView = new DataView(asnCtlg);

			asnCtlgTemp = new DataTable();
			asnCtlgTemp.Columns.Add("vendor");
			asnCtlgTemp.Columns.Add("id_asnctlg");
			// The view has no sort or filter, so its row index matches the order in which rows
			// were added.
			asnCtlgTempView = new DataView(AsnCtlgTemp);
        }

		/// <summary>
		/// Removes all rows but keeps the columns and the view.
		/// </summary>
		public void clearAsnCtlgTemp()
		{
			asnCtlgTemp.Clear();
		}

		public void clearTables()
		{
			asnCtlg.Clear();
		}

		/// <summary>
		/// Requires at least one row in asnCtlg; only row 0 is written and updated.
		/// </summary>
		public string updateAsnCtlg()
		{
			string cRet="";

			// The connection string comes from the DataPath application setting.
			OleDbConnection myConnection = new OleDbConnection();
            myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

			myConnection.Open();
			try
			{
			OleDbCommand myCommand = new OleDbCommand( );
			myCommand.Connection = myConnection;
			myCommand.CommandText = "SET NULL OFF\r\nSET DELETED ON";
			myCommand.ExecuteNonQuery( );

			// id_vend is placed into the SQL text. The four placeholders are filled positionally
			// in the order pono, vendor, refno, invoiceno, matching the column list.
			cRet = "INSERT INTO asnctlg ( id_vend, pono, vendor, refno, invoiceno ) VALUES (" + 
				asnCtlgView[0].Row["id_vend"].ToString() + "," +
				"?,?,?,?)";

			OleDbCommand setCommand = new OleDbCommand( cRet, myConnection );
			setCommand.Parameters.AddWithValue( "pono", asnCtlgView[0].Row["pono"].ToString() );
			setCommand.Parameters.AddWithValue( "vendor", asnCtlgView[0].Row["vendor"].ToString() );
			setCommand.Parameters.AddWithValue( "refno", asnCtlgView[0].Row["refno"].ToString() );
			setCommand.Parameters.AddWithValue( "invoiceno", asnCtlgView[0].Row["invoiceno"].ToString() );
			setCommand.ExecuteNonQuery( );

			// the new order: the newest one of this vendor with this PO number
			cRet = "SELECT max(id_asnctlg) as id_asnctlg FROM asnctlg WHERE allt(vendor) == allt(?) and allt(pono) == allt(?)";

			OleDbDataAdapter myCommand2 = new OleDbDataAdapter(cRet, myConnection);
			myCommand2.SelectCommand.Parameters.AddWithValue( "vendor", asnCtlgView[0].Row["vendor"].ToString() );
			myCommand2.SelectCommand.Parameters.AddWithValue( "pono", asnCtlgView[0].Row["pono"].ToString() );

			// Create and Fill the Data Set
			DataSet dsTable = new DataSet();
			// Fill uses the connection that is already open.
			myCommand2.Fill(dsTable, "id");

			// The max aggregate yields a single row, so row 0 carries the id.
			DataRowView currentRow = dsTable.Tables["id"].DefaultView[0];
 
			// Row 0 receives the database id so later steps can use it.
			asnCtlgView[0].Row["id_asnctlg"] = currentRow["id_asnctlg"];

			// Returns the id as text. The SQL strings held earlier in cRet are never returned.
			return currentRow["id_asnctlg"].ToString();
			}
			finally
			{
			// The connection is closed whether the commands succeed or throw.
			myConnection.Close();
			}
		}
}

}
