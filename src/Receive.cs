namespace norvalor {

using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

/// <summary>
///	Summary description for Receive.
/// </summary>
public class Receive : System.Web.UI.Page
{
	protected System.Web.UI.WebControls.Panel Panel1;
	protected System.Web.UI.WebControls.Panel Panel2;
    protected System.Web.UI.WebControls.Panel Panel3;
    protected System.Web.UI.WebControls.Label Msg;
	protected System.Web.UI.WebControls.ListBox ListBox;
	protected System.Web.UI.WebControls.Button cmdNew;
	protected System.Web.UI.WebControls.Button cmdUse;
	protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
	protected System.Web.UI.WebControls.Button ButtonAdd;
	protected System.Web.UI.WebControls.Label Label2;
	protected System.Web.UI.WebControls.Label lbVendor;
	protected System.Web.UI.WebControls.Label Label3;
	protected System.Web.UI.WebControls.TextBox tbPONum;
	protected System.Web.UI.WebControls.Label Label4;
	protected System.Web.UI.WebControls.TextBox tbRefNum;
    protected System.Web.UI.WebControls.Label Label5;
    protected System.Web.UI.WebControls.TextBox tbIVNum;
    protected System.Web.UI.WebControls.Label Label1;
	protected System.Web.UI.WebControls.Label id_asnctlg;
	protected System.Web.UI.WebControls.Panel Panel4;
	protected System.Web.UI.WebControls.Label lblScan;
	protected System.Web.UI.WebControls.TextBox txtItemCode;
	protected System.Web.UI.WebControls.Button ButtonFinish;
	protected System.Web.UI.WebControls.Label lbQtyRcvd;
	protected System.Web.UI.WebControls.TextBox tbQtyRcvd;
	protected System.Web.UI.WebControls.Label lbCost;
	protected System.Web.UI.WebControls.TextBox tbCost;
	protected System.Web.UI.WebControls.Label lbItemCode;
	protected System.Web.UI.WebControls.Label lbItemCodeValue;
	protected System.Web.UI.WebControls.Label lbDescription;
	protected System.Web.UI.WebControls.Label lbXRef;
	protected System.Web.UI.WebControls.Label lbXRefValue;
	protected System.Web.UI.WebControls.Label lbPkgQty;
	protected System.Web.UI.WebControls.Label lbPkgQtyValue;
	protected System.Web.UI.WebControls.Label lbUnitPkg;
	protected System.Web.UI.WebControls.Label lbUnitPkgValue;
	protected System.Web.UI.WebControls.Label lblErrorMessage;
	protected System.Web.UI.WebControls.Button cmdFind;
	protected System.Web.UI.WebControls.Button cmdUpdate;
	protected System.Web.UI.WebControls.Label lbDescription2;
	protected System.Web.UI.WebControls.Label id_xref;
	protected System.Web.UI.WebControls.Label id_item;
	protected System.Web.UI.WebControls.Label style;
	protected System.Web.UI.WebControls.Label id_serialg;
	protected System.Web.UI.WebControls.Panel Panel5;
	protected System.Web.UI.WebControls.Label Label6;
	protected System.Web.UI.WebControls.Button buttonYes;
	protected System.Web.UI.WebControls.Button buttonNo;
	protected System.Web.UI.WebControls.Panel Panel6;
	protected System.Web.UI.WebControls.TextBox tbSerialNumber;
	protected System.Web.UI.WebControls.Button ButtonEnter;
	protected System.Web.UI.WebControls.Label Label7;
	protected System.Web.UI.WebControls.Label lblDescription;
	protected System.Web.UI.WebControls.Label lblCount;
	protected System.Web.UI.WebControls.Label Label8;
	protected System.Web.UI.WebControls.Label lblTotal;
	protected System.Web.UI.WebControls.Label id_asndtl;
    private DataRowView rowView;
    DataSet ds = new DataSet();

	/// <summary>
	/// This page runs as a single form whose steps are panels: 1 open orders, 2 vendors, 3 new
	/// order, 4 item scan, 5 serial prompt, 6 serial entry.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
        if(!Page.IsPostBack)
        {
            // Show the user all of the open purchase orders
            PopulateVendorTable();

            Panel1.Visible = true;
            Panel2.Visible = false;
            Panel3.Visible = false;
            Panel4.Visible = false;
            Panel5.Visible = false;
            Panel6.Visible = false;
        }
        else
        {
            // Load the buttons on the fly
            if (Panel2.Visible)
                FillVendorButtons();

            // During item scanning, the scan box keeps focus and the Enter key posts back as a
            // submit.
            if (Panel4.Visible)
            {
                // for enter key
                SetFocus(txtItemCode);

                this.Page.RegisterHiddenField(postEventSourceID, "Button1");
            }
        }


	}

    /// <summary>
    /// Populate the ListBox with all open purchase orders
    /// </summary>
    private void PopulateVendorTable()
    {
        OleDbConnection myConnection = new OleDbConnection();

        myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

        OleDbDataAdapter myDataAdapter = new OleDbDataAdapter("select vendor, id_asnctlg, pono from asnctlg", myConnection);

        DataSet myDataset = new DataSet();
        myDataAdapter.Fill(myDataset, "vendor");


        // With no orders the list stays empty and panel 1 remains shown.
        if (myDataset.Tables["vendor"].Rows.Count == 0)
        {
            // Keep the user on the same page
            return;
        }
        else
        {
            DataRowView rowView = myDataset.Tables["vendor"].DefaultView[0];
            DataRow newRow = null;

            ListBox.Items.Clear();
            ((Receiving)Session["Receiving"]).clearAsnCtlgTemp();

            for (int i = 0; i < myDataset.Tables["vendor"].Rows.Count; i++)
            {
                // AsnCtlgTemp is kept in the same order as the ListBox, so the selected index
                // finds the matching order ID in cmdUse_Click.
                newRow = ((Receiving)Session["Receiving"]).AsnCtlgTemp.NewRow();
                rowView = myDataset.Tables["vendor"].DefaultView[i];
                newRow["vendor"] = rowView.Row["vendor"].ToString();
                newRow["id_asnctlg"] = rowView.Row["id_asnctlg"].ToString();
                ((Receiving)Session["Receiving"]).AsnCtlgTemp.Rows.Add(newRow);

                ListBox.Items.Add(new ListItem((rowView.Row["vendor"].ToString() + "  PO#: " + rowView.Row["pono"].ToString())));
            }
        }
    }

    #region Web Form Designer generated code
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
		this.cmdUse.Click += new System.EventHandler(this.cmdUse_Click);
		this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
		this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
		this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
		this.ButtonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
		this.cmdUpdate.Click += new System.EventHandler(this.cmdUpdate_Click);
		this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
		this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
		this.ButtonEnter.Click += new System.EventHandler(this.ButtonEnter_Click);
		this.Load += new System.EventHandler(this.Page_Load);

	}
	#endregion

    /// <summary>
    /// Set the global info about the purchase order that the user selects
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void cmdUse_Click(object sender, System.EventArgs e)
	{
		int index;
        index = ListBox.SelectedIndex;

		// SelectedIndex is -1 when nothing is selected.
		if (index == -1)
		{
			Msg.Text = "Error: No entry selected. ";
			return;
		}

		
        
		// The vendor is read before clearTables runs and the row is added after it, so the clear
		// does not remove it.
		DataRow newRow = ((Receiving) Session["Receiving"]).AsnCtlg.NewRow();
        newRow["vendor"] = ((Receiving) Session["Receiving"]).AsnCtlgTempView[index].Row["vendor"];
		id_asnctlg.Text = ((Receiving) Session["Receiving"]).AsnCtlgTempView[index].Row["id_asnctlg"].ToString();


		lbVendor.Text = newRow["vendor"].ToString(); 
		((Receiving) Session["Receiving"]).clearTables();
		((Receiving) Session["Receiving"]).AsnCtlg.Rows.Add(newRow);

        Panel1.Visible = false;
        Panel4.Visible = true;
	}

    /// <summary>
    /// Show all of the possible vendors that an item could be reieved from
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void cmdNew_Click(object sender, System.EventArgs e)
	{
         FillVendorButtons();
	}

    /// <summary>
    /// The vendor buttons are built again on each postback while panel 2 is visible, so their click
    /// event can be raised.
    /// </summary>
    private void FillVendorButtons()
    {
        // Clear any on-going tables
        ((Receiving)Session["Receiving"]).clearTables();

        // connect to database
        OleDbConnection vendConnection = new OleDbConnection();

        vendConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

        OleDbDataAdapter vendDataAdapter = new OleDbDataAdapter("select fname, lname, id_vend, vendor from vendor", vendConnection);
        vendDataAdapter.Fill(ds, "vendor");

        Button button = null;

        if (ds.Tables["vendor"].Rows.Count != 0)
        {
            for (int i = 0; i < ds.Tables["vendor"].Rows.Count; i++)
            {
                rowView = ds.Tables["vendor"].DefaultView[i];

                button = new Button();
                button.Text = rowView.Row[0].ToString() + rowView.Row[1].ToString();

                ButtonPlaceHolder.Controls.Add(button);
                ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>"));
                button.ID = i.ToString();

                // Update any buttons that are clicked
                button.Click += new System.EventHandler(ButtonUseVendor_Click);
            }

        }

        Panel1.Visible = false;
        Panel2.Visible = true;
    }

    // Update the vendor information if a button is clicked
    private void ButtonUseVendor_Click(object sender, System.EventArgs e)
    {

        // The index is taken from the button ID and points into ds, which was filled again during
        // this request.
        int i = int.Parse(((Button)sender).ID);

        // Clear the receiving class tables of any information that
        // we might have left over
        ((Receiving)Session["Receiving"]).clearTables();

        if (i != -1)
        {
            // Clear the row and any remaining info
            ((Receiving)Session["Receiving"]).AsnCtlg.Clear();

            // Get the row that was clicked
            rowView = ds.Tables["vendor"].DefaultView[i];

            DataRow newRow = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow();
            newRow["id_vend"] = rowView[2];
            newRow["vendor"] = rowView[3];

            // Add the row
            ((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(newRow);

            // Set the vendor name
            lbVendor.Text = (string)rowView[3];
        }

        // Show the add new PO screen
        Panel2.Visible = false;
        Panel3.Visible = true;
    }

    /// <summary>
    /// Add function updates the asnCtlg table and creates the asnCtlg_id to be used in asnDtl
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void ButtonAdd_Click(object sender, System.EventArgs e)
	{
		string pono,refno,invno;

		// Get the values entered by the user

		pono = tbPONum.Text;
		refno = tbRefNum.Text;
		invno = tbIVNum.Text;

		// Trim the values (e.g. remove leading spaces)

		pono = pono.Trim();
		refno = refno.Trim();
        invno = invno.Trim();
            
		// Insert these values into the Ctlg table

		((Receiving) Session["Receiving"]).AsnCtlgView[0].Row["pono"] = pono;
		((Receiving) Session["Receiving"]).AsnCtlgView[0].Row["refno"] = refno;
        ((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["invoiceno"] = invno;
		
		// insert these values to Asnctlg
		id_asnctlg.Text = ((Receiving) Session["Receiving"]).updateAsnCtlg();

        Panel3.Visible = false;
        Panel4.Visible = true;
	}

	// Quit and go back to the main receiving menu
	private void ButtonFinish_Click(object sender, System.EventArgs e)
	{
		// Go back to the main receiving menu
		Response.Redirect("Receive.aspx");
	}

	// User clicked on find, search for it
	private void cmdFind_Click(object sender, System.EventArgs e)
	{

		// Turn off display of results
		controlShow(false);
		DataRow tempItem = null;
		string strMessage = "";

		// GetItem is given the vendor name shown on the page; a null itemcode in the row it
		// returns means no match.
		if (txtItemCode.Text.Length != 0)
		{
			// them is the itemcode, send the itemcode and the vendor name
			tempItem = ((ItemInfo)Session["ItemInfo"]).GetItem(txtItemCode.Text, lbVendor.Text);

			if (tempItem.IsNull("itemcode"))
			strMessage = "ERROR: ItemCode " + Server.HtmlEncode(txtItemCode.Text) + " does not exist in the system.";
		}
		else // User entered nothing
			strMessage = "No item entered";

		// Check for message returned from query
		if (strMessage.Length != 0)
		{	
			lblErrorMessage.Text = strMessage;
			txtItemCode.Text = "";
			return;
		}
		else
			lblErrorMessage.Text = "";
			
		// Set the return values
		lbItemCodeValue.Text  = tempItem["itemcode"].ToString();
		lbDescription.Text    = tempItem["desc1"].ToString();
		lbDescription2.Text    = tempItem["desc2"].ToString();
		lbXRefValue.Text      = tempItem["xref"].ToString();
		lbPkgQtyValue.Text    = tempItem["pkgqty"].ToString();
		lbUnitPkgValue.Text   = tempItem["unitpkg"].ToString();
		tbCost.Text           = tempItem["cost"].ToString();
		tbQtyRcvd.Text        = "";
		id_xref.Text		  = tempItem["id_xref"].ToString();
		id_item.Text		  = tempItem["id_item"].ToString();
		style.Text  		  = tempItem["style"].ToString();
		id_serialg.Text       = tempItem["id_serialg"].ToString();

		// Reset the display of the results
		controlShow(true);
        cmdUpdate.Visible = true;

		txtItemCode.Text = "";
	}


    /// <summary>
    /// Update the asnDtl table with the specified information
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void cmdUpdate_Click(object sender, System.EventArgs e)
	{
		// Quantity and cost must be present and numeric; the parse results are thrown away and the
		// values are parsed again for the insert.
		string strCost = "";
        string strQty = "";

        strCost = tbCost.Text;
        strQty = tbQtyRcvd.Text;

        // Check if the data is empty
        if (strQty.Length < 1)
        {
            lblErrorMessage.Text = "Error: No value entered for quantity received.";
            return;
        }
        else if (strCost.Length < 1)
        {
            lblErrorMessage.Text = "Error: No value entered for cost.";
            return;
        }

        // Check if the data is a number
        try
        {
            double.Parse(strCost);
            double.Parse(strQty);
        }
        catch
        {
            lblErrorMessage.Text = "Error: Cost and Quantity Received must be numbers.";
            return;
        }

        // set the values
        ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["cost"] = strCost;
		((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = strQty;

        // update the asnDtl table

        string query ="";
	    OleDbConnection myConnection = new OleDbConnection();
	    myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
	    myConnection.Open();
	    try
	    {
	    OleDbCommand myCommand = new OleDbCommand();

	    myCommand.Connection = myConnection;

	    // This sets the session options before the insert, using the same connection.
	    myCommand.CommandText = "SET NULL OFF\r\nSET DELETED ON";
	    myCommand.ExecuteNonQuery();

        // Replace double quotes with 'in.'
        string description1 = lbDescription.Text;
        string description2 = lbDescription2.Text;

        // Double quotes in descriptions are replaced, for example 3" becomes 3in.
        description1 = description1.Replace("\"", "in.");
        description2 = description2.Replace("\"", "in.");

        // An empty cross reference is stored as 0 so the double parse succeeds.
        if (id_xref.Text.Length == 0)
            id_xref.Text = "0";

        query = "INSERT INTO asndtl ( id_asnctlg, id_item, id_xref, xref, itemcode, desc1, desc2, style, recvqty, pkgqty, unitpkg, cost, fdate, ldate ) VALUES (" +
            "?,?,?,?,?,?,?,?,?,?,?,?," + "date()" + "," + "date()" + ")";

	    OleDbCommand myCommand2 = new OleDbCommand(query,myConnection);
        myCommand2.Parameters.Add(new OleDbParameter("id_asnctlg", double.Parse(id_asnctlg.Text)));
        myCommand2.Parameters.Add(new OleDbParameter("id_item", double.Parse(id_item.Text)));
        myCommand2.Parameters.Add(new OleDbParameter("id_xref", double.Parse(id_xref.Text)));
        myCommand2.Parameters.Add(new OleDbParameter("xref", lbXRefValue.Text));
        myCommand2.Parameters.Add(new OleDbParameter("itemcode", lbItemCodeValue.Text));
        myCommand2.Parameters.Add(new OleDbParameter("desc1", description1));
        myCommand2.Parameters.Add(new OleDbParameter("desc2", description2));
        myCommand2.Parameters.Add(new OleDbParameter("style", style.Text));
        myCommand2.Parameters.Add(new OleDbParameter("recvqty", double.Parse(strQty)));
        myCommand2.Parameters.Add(new OleDbParameter("pkgqty", double.Parse(lbPkgQtyValue.Text)));
        myCommand2.Parameters.Add(new OleDbParameter("unitpkg", double.Parse(lbUnitPkgValue.Text)));
        myCommand2.Parameters.Add(new OleDbParameter("cost", double.Parse(strCost)));
	    myCommand2.ExecuteNonQuery ();

        // get the inserted asnDtl: the newest line of this item on this receipt
        string query2 = "SELECT max(id_asndtl) as id_asndtl FROM asndtl WHERE id_asnctlg == ? and id_item == ?";
        OleDbDataAdapter da2 = new OleDbDataAdapter(query2, myConnection);
        da2.SelectCommand.Parameters.Add(new OleDbParameter("id_asnctlg", double.Parse(id_asnctlg.Text)));
        da2.SelectCommand.Parameters.Add(new OleDbParameter("id_item", double.Parse(id_item.Text)));
        DataSet ds = new DataSet();
        da2.Fill(ds, "id");

        DataRowView tempview = ds.Tables["id"].DefaultView[0];

        id_asndtl.Text = tempview["id_asndtl"].ToString();

        ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asndtl"] = tempview["id_asndtl"];
	    }
	    finally
	    {
        myConnection.Close();
	    }

        // Hide some controls
		controlShow(false);
			

		// id_serialg will equal something other than 0 if serial # entry is required
		// for this SKU.
		if (id_serialg.Text != "0")
		{
            Panel4.Visible = false;
            Panel5.Visible = true;
		}
	}

    /// <summary>
    /// Control the Visibility of controls on the page
    /// </summary>
    /// <param name="vis"></param>
	private void controlShow(bool vis)
	{
		lbItemCodeValue.Visible  = vis;
		lbDescription.Visible    = vis;
		lbXRefValue.Visible      = vis;
		lbPkgQtyValue.Visible    = vis;
		lbUnitPkgValue.Visible   = vis;
		lbItemCode.Visible       = vis;
		lbXRef.Visible           = vis;
		lbPkgQty.Visible         = vis;
		lbUnitPkg.Visible        = vis;
		lbQtyRcvd.Visible        = vis;
		lbCost.Visible           = vis;
		tbQtyRcvd.Visible        = vis;
		tbCost.Visible           = vis;
		cmdUpdate.Visible        = vis;

	}

	private void SetFocus(Control ctrl)
	{
		string focus;
		focus = "<SCRIPT language=\"javascript\">document.getElementById('" + ctrl.ID + "').focus() </SCRIPT>";
		RegisterStartupScript("focus", focus);
	}

	private void buttonYes_Click(object sender, System.EventArgs e)
	{
		// The user chose Yes to the prompt: "Are You Sure?"
		// Procede with asking for serial # of each item
		Panel5.Visible = false;
		Panel6.Visible = true;
		lblDescription.Text = lbDescription.Text;
		lblCount.Text = "0";
		// The serial target is the quantity received; entry ends when the count reaches it.
		lblTotal.Text = tbQtyRcvd.Text;
	}

	private void buttonNo_Click(object sender, System.EventArgs e)
	{
		// the user chose No to the prompt: "Are You Sure?"
		// repost the item selection screen again
		Panel5.Visible = false;
		Panel4.Visible = true;
	}

    /// <summary>
    /// Update the asnSrl table with the specified serial #
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void ButtonEnter_Click(object sender, System.EventArgs e)
	{
		lblErrorMessage.Text = "";

		string strSerial = tbSerialNumber.Text;

		// No Serial Number Entered 
		if (strSerial.Length == 0)
		{
			lblErrorMessage.Text = "Error: No serial number was entered.";
			return;
		}

		// Update the Database with the new serial number

    	OleDbConnection myConnection = new OleDbConnection();
		myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
		myConnection.Open();
		try
		{
		OleDbCommand myCommand = new OleDbCommand();

		myCommand.Connection = myConnection;

		myCommand.CommandText = "SET NULL OFF\r\nSET DELETED ON";
		myCommand.ExecuteNonQuery();

        string query = "";

        // id_serial and logno are always written as 0; only the detail ID and serial come from
        // parameters.
        query = "INSERT INTO asnsrl ( id_asndtl, id_serial, serial, logno ) VALUES ( " + "?" + "," + "0 , " + "?" + "," + "0" + ")";

		OleDbCommand myCommand2 = new OleDbCommand(query, myConnection);
		myCommand2.Parameters.Add(new OleDbParameter("id_asndtl", double.Parse(id_asndtl.Text)));
		myCommand2.Parameters.Add(new OleDbParameter("serial", strSerial));
		myCommand2.ExecuteNonQuery();
		}
		finally
		{
		myConnection.Close();
		}

		// Increase the count
		int count;
		count = int.Parse(lblCount.Text) + 1;
		lblCount.Text = count.ToString();
		tbSerialNumber.Text = "";

		// If we're done enterring serial#, return to another item page
		if (count >= double.Parse(lblTotal.Text))
		{
            Panel6.Visible = false;
            Panel4.Visible = true;
		}
	}

}
}
