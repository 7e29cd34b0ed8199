/*
 * A page for choosing an ASN catalog entry (vendor and PO) to receive against. On the first load
 * it fills the list box and the Receiving object's temporary table in one loop, so a list index
 * points at the matching temp row. Button1 copies the selected vendor and id into a single fresh
 * AsnCtlg row and into ItemInfo.iAsnctlgid, then moves on to RecItemScan.aspx. Every load,
 * postbacks included, resets pcPOSelected and sets nScan to 1.
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Web;
    using System.Web.UI.WebControls;
    
    using System.Configuration;

    /// <summary>
    ///		Summary description for RcvgScan.
    /// </summary>
    public class RcvgScan : System.Web.UI.Page
    {
	    protected System.Web.UI.WebControls.Button Button1;
	    protected System.Web.UI.WebControls.Button Button2;
	    protected System.Web.UI.WebControls.ListBox ListBox;
	    protected System.Web.UI.WebControls.Label Msg;

	    private void Page_Load(object sender, System.EventArgs e)
	    {
		    // Filling only on the first request keeps the list and its selection across postbacks
		    // through view state.
		    if (!IsPostBack)
		    {
			    PopulateVendorTable();
		    }
		    ((Receiving)Session["Receiving"]).pcPOSelected = "";
		    ((Receiving)Session["Receiving"]).nScan = 1;
	    }


        // Populate the vendor list
        private void PopulateVendorTable()
        {
	        // Establish the Connection
	        OleDbConnection myConnection = new OleDbConnection();
            // The connection string comes from the DataPath application setting.
            myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

	        // Fill opens and closes the connection itself, since the adapter is given a closed
	        // connection.
	        OleDbDataAdapter myCommand = new OleDbDataAdapter( "select vendor, id_asnctlg, pono from asnctlg", myConnection );
	
	        // Create and Fill the Data Set
	        DataSet dsTable = new DataSet( );
	        myCommand.Fill(dsTable, "vendor");
	
	        // With no catalog rows, the method returns before clearing the list and the temp
	        // table.
	        if (dsTable.Tables["vendor"].Rows.Count <= 0)
	        {
		        return;
	        }

	        // Declare a row to hold any data.
	        DataRowView currentRow = dsTable.Tables["vendor"].DefaultView[0];

	        DataRow newRow = null;

	        // The list and the temp table are both emptied here so their indexes line up row for
	        // row.
	        ListBox.Items.Clear();

	        ((Receiving)Session["Receiving"]).clearAsnCtlgTemp();

	        // Populate the list box and the temporary table.

	        for( int x = 0; x < dsTable.Tables["vendor"].Rows.Count ; x++) 
	        {
		        // Each temp row holds the vendor and id for the list item added at the same
		        // position.
		        newRow = ((Receiving)Session["Receiving"]).AsnCtlgTemp.NewRow();
		        currentRow = dsTable.Tables["vendor"].DefaultView[x];

		        newRow["vendor"] = currentRow.Row["vendor"].ToString();
		        newRow["id_asnctlg"] = currentRow.Row["id_asnctlg"].ToString();

		        ((Receiving)Session["Receiving"]).AsnCtlgTemp.Rows.Add(newRow);

		        // A ListItem built from text alone uses that text as its value, so SelectedValue
		        // is the "vendor  PO#: pono" string.
		        ListBox.Items.Add( new ListItem(currentRow.Row["vendor"].ToString()+"  PO#: "+currentRow.Row["pono"].ToString()) );
	        }

        }

	    override protected void OnInit(EventArgs e)
	    {
	        //
	        // CODEGEN: This call is required by the ASP.NET Web Form Designer.
	        //
	        InitializeComponent();
	        base.OnInit(e);
	    }
		
	    /// <summary>
	    ///		Required method for Designer support - do not modify
	    ///		the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {    
	        this.Button1.Click += new System.EventHandler(this.Button1_Click1);
	        this.Button2.Click += new System.EventHandler(this.Button2_Click1);
	        this.Load += new System.EventHandler(this.Page_Load);
	    }

        protected void Button1_Click1(object sender, System.EventArgs e)
        {
	        // The index selects the temp row filled at the same position during
	        // PopulateVendorTable.
	        int ListBoxIndex = ListBox.SelectedIndex;

	        // -1 means nothing was chosen.
	        if( ListBoxIndex == -1 )
	        {
		        Msg.Text = "Error: No entry selected. ";
		        return;
	        }

	        ((Receiving)Session["Receiving"]).pcPOSelected = ListBox.SelectedValue;

	        // Save vendor name and id
	        DataRow newRow = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow();

	        // The vendor is read from the temp view at the same index as the list selection.
	        newRow["vendor"] = ((Receiving)Session["Receiving"]).AsnCtlgTempView[ListBoxIndex].Row["vendor"];
	        ((Receiving)Session["Receiving"]).pcVendor = ((Receiving)Session["Receiving"]).AsnCtlgTempView[ListBoxIndex].Row["vendor"].ToString();
	        ((ItemInfo)Session["ItemInfo"]).iAsnctlgid = int.Parse(((Receiving)Session["Receiving"]).AsnCtlgTempView[ListBoxIndex].Row["id_asnctlg"].ToString());
	        // The id is parsed to int for ItemInfo. It throws if the stored id text is not an
	        // integer.
	        newRow["id_asnctlg"] = ((ItemInfo)Session["ItemInfo"]).iAsnctlgid;
	        ((Receiving)Session["Receiving"]).clearTables();
	        ((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(newRow);

	        // AsnCtlg now holds exactly one row, because clearTables ran just before the add.
	        Response.Redirect("RecItemScan.aspx");
        }

        protected void Button2_Click1(object sender, System.EventArgs e)
        {
	        ((Receiving)Session["Receiving"]).pcPOSelected = "";
	        // Clears the selection before going to the vendor filter page.
	        Response.Redirect("FilterVendor.aspx");
        }

        protected void ButtonHome_Click1(object sender, System.EventArgs e)
        {
	        Response.Redirect("../"+((MainMenu)Session["mainMenu"]).getMainPage());
        }



      }
}
