/*
 * Runs a multi-step receiving page where a user picks or creates a shipment header and then scans
 * item codes against it. Four panels act as the steps: Panel1 lists existing asnctlg rows, Panel2
 * shows one dynamic button per vendor, Panel3 collects the PO, reference and invoice numbers, and
 * Panel4 takes the scans. Panel visibility is kept in view state and records the current step, so
 * Page_Load reads it on each postback to rebuild the vendor buttons and restore focus. Shipment
 * and item data pass through the Receiving and ItemInfo objects in session, while each scan writes
 * directly to the asndtl table through OLE DB.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
using System.Configuration;

namespace norvalor
{
	public class ReceiveScan : System.Web.UI.Page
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
		/// <summary>
		/// Holds the current shipment id as text across postbacks. cmdFind_Click parses it with
		/// Decimal.Parse, so cmdUse_Click or ButtonAdd_Click must set it before any scan.
		/// </summary>
		protected System.Web.UI.WebControls.Label id_asnctlg;
		protected System.Web.UI.WebControls.Panel Panel4;
		protected System.Web.UI.WebControls.Label lblScan;
		protected System.Web.UI.WebControls.TextBox txtItemCode;
		protected System.Web.UI.WebControls.Button ButtonFinish;
		protected System.Web.UI.WebControls.Label lbQtyRcvd;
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
		protected System.Web.UI.WebControls.Label lbDescription2;
		protected System.Web.UI.WebControls.Label id_xref;
		protected System.Web.UI.WebControls.Label id_item;
		protected System.Web.UI.WebControls.Label style;
		protected System.Web.UI.WebControls.Label id_serialg;
		/// <summary>
		/// Filled by FillVendorButtons and read by ButtonUseVendor_Click. ASP.NET builds a new page
		/// instance for each request, so this only holds vendor rows when FillVendorButtons ran
		/// earlier in the same request.
		/// </summary>
		private System.Data.DataSet ds = new System.Data.DataSet();
		protected System.Web.UI.WebControls.Label id_asndtl;
		protected System.Web.UI.WebControls.Label lbCostValue;
		protected System.Web.UI.WebControls.Label lbCost;
		protected System.Web.UI.WebControls.Label lblRecvQtyValue;
		private System.Data.DataRowView rowView;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			if( !IsPostBack )
			{
				PopulateVendorTable() ;
				Panel1.Visible = true ;
				Panel2.Visible = false ;
				Panel3.Visible = false ;
				Panel4.Visible = false ;
			}
			else
			{
				// Dynamic vendor buttons are not kept across postbacks, so they are recreated here
				// while Panel2 is showing. Load runs before postback events, which lets
				// ButtonUseVendor_Click fire and find ds already filled.
				if( Panel2.Visible )
					FillVendorButtons() ;
				if( Panel4.Visible )
				{
					// While scanning, each postback registers the script again, which puts the
					// cursor back in the item code box.
					this.SetFocus(txtItemCode) ;
					this.Page.RegisterHiddenField(postEventSourceID, "Button1");
				}
			}
		}
	
		private void PopulateVendorTable()
		{
			OleDbConnection conn = new OleDbConnection() ;
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"] ;
			OleDbDataAdapter myCommand = new OleDbDataAdapter
				( "select vendor, id_asnctlg, pono from asnctlg", conn ) ;
			DataSet ds = new DataSet() ;
			myCommand.Fill( ds, "vendor" ) ;
			
			// An empty asnctlg table returns before the list and AsnCtlgTemp are cleared, so both
			// keep what they held.
			if( ds.Tables["vendor"].Rows.Count == 0 )
				return ;
			DataRowView rowView = ds.Tables["vendor"].DefaultView[0] ;
			DataRow rowTemp = null ;
				
			ListBox.Items.Clear() ;
			((Receiving)Session["Receiving"]).clearAsnCtlgTemp() ;
			// Rows go into AsnCtlgTemp and the ListBox in the same order, which lets cmdUse_Click
			// use the list's selected index as a row index. For example, vendor V1 with pono 1234
			// shows as "V1  PO#: 1234", with two spaces.
			for (int i=0 ; i<ds.Tables["vendor"].Rows.Count; i++)
			{
				rowTemp = ((Receiving)Session["Receiving"]).AsnCtlgTemp.NewRow() ;
				rowView = ds.Tables["vendor"].DefaultView[i] ;
				rowTemp["vendor"] = rowView.Row["vendor"].ToString() ;
				rowTemp["id_asnctlg"] = rowView.Row["id_asnctlg"].ToString() ;
				((Receiving)Session["Receiving"]).AsnCtlgTemp.Rows.Add(rowTemp) ;
				ListBox.Items.Add(new ListItem(rowView.Row["vendor"].ToString() + "  PO#: " + rowView.Row["pono"].ToString())) ;
			}
			return ;
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.cmdUse.Click += new System.EventHandler(this.cmdUse_Click);
			this.cmdNew.Click += new System.EventHandler(this.cmdNew_Click);
			this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
			this.cmdFind.Click += new System.EventHandler(this.cmdFind_Click);
			this.ButtonFinish.Click += new System.EventHandler(this.ButtonFinish_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		private void cmdUse_Click(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is chosen. Otherwise it indexes AsnCtlgTempView,
			// and it only points at the right row while that view keeps the order in which
			// PopulateVendorTable added the rows.
			int index = ListBox.SelectedIndex ;
			if( index == -1 )
				Msg.Text = "Error: No entry selected. " ;
			else
			{
				// The vendor and id are read from the temp view before clearTables runs, and the
				// new AsnCtlg row is added only after it. This captures the chosen values first,
				// and the added row is not removed by the clear.
				DataRow rowUse = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow() ;
				rowUse["vendor"] = ((Receiving)Session["Receiving"]).AsnCtlgTempView[index].Row["vendor"] ;
				id_asnctlg.Text = ((Receiving)Session["Receiving"]).AsnCtlgTempView[index].Row["id_asnctlg"].ToString() ;
				lbVendor.Text = rowUse["vendor"].ToString() ;
				
				((Receiving)Session["Receiving"]).clearTables() ;
				
				((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(rowUse) ;
				
				// Choosing an existing entry skips Panel2 and Panel3 and goes straight to
				// scanning.
				Panel1.Visible = false ;
				Panel4.Visible = true ;
			}
		}

		private void cmdNew_Click(object sender, System.EventArgs e)
		{
			FillVendorButtons() ;
		}

	
		/// <summary>
		/// Calls clearTables on each run, including the rebuild during a postback, which happens
		/// before the click handler. It then loads every vendor row into the shared ds and adds one
		/// button per row, using the row index as the button ID. For example, the third row gets ID
		/// "2", and fname Jo with lname Bo gives the text "JoBo" with no space.
		/// </summary>
		private void FillVendorButtons()
		{
			((Receiving)Session["Receiving"]).clearTables() ;
			OleDbConnection conn = new OleDbConnection() ;
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"] ;
			OleDbDataAdapter myCommand = new OleDbDataAdapter
				( "select fname, lname, id_vend, vendor from vendor", conn ) ;
			myCommand.Fill( ds, "vendor" ) ;
			
			Button button = null ;
			
			if( ds.Tables["vendor"].Rows.Count != 0 )
				for (int i=0 ; i<ds.Tables["vendor"].Rows.Count; i++)
				{
			rowView = ds.Tables["vendor"].DefaultView[i] ;

			button = new Button() ;
			button.Text = rowView.Row[0].ToString() + rowView.Row[1].ToString() ;
			ButtonPlaceHolder.Controls.Add(button) ;
			ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>")) ;
			// The click handler parses this ID back into a DefaultView index, so IDs must stay
			// plain non-negative integers.
			button.ID = i.ToString() ;
			button.Click += new System.EventHandler(this.ButtonUseVendor_Click) ;
				}
			Panel1.Visible = false ;
			Panel2.Visible = true ;
		}

		private void ButtonUseVendor_Click(object sender, System.EventArgs e)
		{
			int i = Int32.Parse(((Button)sender).ID) ;
			((Receiving)Session["Receiving"]).clearTables() ;
			if( i!=-1 )
			{
				((Receiving)Session["Receiving"]).AsnCtlg.Clear() ;
				// The row is taken from ds, which Page_Load refilled earlier in this request.
				// Columns are read by position in the select list, so index 2 is id_vend and index
				// 3 is vendor.
				rowView =  ds.Tables["vendor"].DefaultView[i] ;
				DataRow row = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow() ;
				row["id_vend"] = rowView[2] ;
				row["vendor"] = rowView[3] ;
				((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(row) ;
				
				lbVendor.Text = (string)rowView[3] ;
			}
			// Panel3 follows, to collect the header numbers for the new shipment.
			Panel2.Visible = false ;
			Panel3.Visible = true ;
		}

		/// <summary>
		/// Writes the trimmed PO, reference and invoice numbers into the first AsnCtlg row, which
		/// ButtonUseVendor_Click put there. It then stores the id that updateAsnCtlg returns, so
		/// cmdFind_Click can parse it later.
		/// </summary>
		private void ButtonAdd_Click(object sender, System.EventArgs e)
		{
			// Delcare Local variables
			string pono = tbPONum.Text ;
			string refno = tbRefNum.Text ;
			string invoiceno = tbIVNum.Text ;
			
			// Trim the entry fields
			pono = pono.Trim() ;
			refno = refno.Trim() ;
			invoiceno = invoiceno.Trim() ;
					
			// Update the row fields
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["pono"] = pono ;
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["refno"] = refno  ;
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["invoiceno"] = invoiceno ;
			
			// Update the shipment
			id_asnctlg.Text = ((Receiving)Session["Receiving"]).updateAsnCtlg() ;
			// Show Panel 4
			Panel3.Visible = false ;
			Panel4.Visible = true ;
		}

		private void ButtonFinish_Click(object sender, System.EventArgs e)
		{
			// Redirecting to the page itself starts a fresh request with IsPostBack false. The
			// flow restarts at Panel1 with a reloaded list.
			Response.Redirect( "ReceiveScan.aspx" ) ;
			
		}
		
		
		/// <summary>
		/// Looks up the scanned code for the current vendor and shows its details. It then either
		/// adds one to recvqty on the matching asndtl row or inserts a new row with recvqty 1.
		/// </summary>
		private void cmdFind_Click(object sender, System.EventArgs e)
		{
			// Details stay hidden on every error path, because they are shown again only after a
			// successful lookup.
			controlShow(false) ;
			
			string sError = "" ;
			DataRow rowItem = null ;
			if( txtItemCode.Text.Length != 0 )
			{    
				rowItem = ((ItemInfo)Session["ItemInfo"]).GetItem(txtItemCode.Text, lbVendor.Text) ; 
				// A miss is detected by a null itemcode in the returned row. The user's text is
				// HTML-encoded before it goes into the label.
				if( rowItem.IsNull("itemcode") )
					sError = "ERROR: ItemCode " + Server.HtmlEncode(txtItemCode.Text) + 
						" does not exist in the system." ;
			}
			else
				sError = "No item entered" ;
			
			if( sError.Length != 0 )
			{
				lblErrorMessage.Text = sError ;
				// Clearing the box readies it for the next scan.
				txtItemCode.Text = "";
				return ;
			}
			else
			{
				lblErrorMessage.Text = "" ;
				lbItemCodeValue.Text = rowItem["itemcode"].ToString() ;
				lbDescription.Text = rowItem["desc1"].ToString() ;
				lbDescription2.Text = rowItem["desc2"].ToString() ;
				lbXRefValue.Text = rowItem["xref"].ToString() ;
				lbPkgQtyValue.Text = rowItem["pkgqty"].ToString() ;
				lbUnitPkgValue.Text = rowItem["unitpkg"].ToString() ;
				lbCostValue.Text = rowItem["cost"].ToString() ;
				id_xref.Text =  rowItem["id_xref"].ToString() ;
				id_item.Text =  rowItem["id_item"].ToString() ;
				style.Text = rowItem["style"].ToString() ;
				id_serialg.Text = rowItem["id_serialg"].ToString() ;	
				controlShow(true) ;
			}
			((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = 1 ;
			string sSql = "" ;
			// Connect to the database
			OleDbConnection conn = new OleDbConnection() ;
			conn.ConnectionString = ConfigurationSettings.AppSettings["DataPath"] ;
			
			// The connection is opened before try, so the finally block only closes a connection
			// that actually opened.
			conn.Open() ;
			try
			{
			decimal nAsnCtlg = Decimal.Parse( id_asnctlg.Text ) ;
			decimal nItem = Decimal.Parse( id_item.Text ) ;
			string sSelect = "select recvqty from asndtl where id_asnctlg == ?" + 
				" and id_item = ? and !empty( xref )" ;
			OleDbDataAdapter myCommand = new OleDbDataAdapter
				( sSelect, conn ) ;
			// OLE DB binds the ? placeholders by position, not by name, so the Parameters.Add
			// calls must follow the order of the ? marks in the command text.
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("id_asnctlg", nAsnCtlg)) ;
			myCommand.SelectCommand.Parameters.Add(new OleDbParameter("id_item", nItem)) ;
			DataSet ds = new DataSet() ;
			myCommand.Fill( ds, "asndtl" ) ;
			DataRowView rowView = null;
			string sUpdate = null ;
			double qtyrecv = 0;
			OleDbCommand myCommandUpdate = null ;
			
			// An existing row is updated in place. For example, a stored recvqty of 3 becomes 4,
			// which is written back, copied into ItemView and shown on the page.
			if( ds.Tables["asndtl"].Rows.Count != 0 )
			{
				rowView = ds.Tables["asndtl"].DefaultView[0] ;
				qtyrecv = Double.Parse( rowView.Row["recvqty"].ToString() ) ;
				qtyrecv++ ;
			
				// The update uses the same filter as the select, so every matching row gets the
				// value computed from the first one.
				sUpdate = "update asndtl set ldate = date(), recvqty = ?" +
						" where id_asnctlg = ? and id_item = ?" +
						" and !empty( xref )" ;
				
				myCommandUpdate = new OleDbCommand ( sUpdate, conn ) ;
				myCommandUpdate.Parameters.Add(new OleDbParameter("recvqty", qtyrecv)) ;
				myCommandUpdate.Parameters.Add(new OleDbParameter("id_asnctlg", nAsnCtlg)) ;
				myCommandUpdate.Parameters.Add(new OleDbParameter("id_item", nItem)) ;
				
				myCommandUpdate.ExecuteNonQuery() ;
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = qtyrecv ;
				lblRecvQtyValue.Text = qtyrecv.ToString();
			}
				
			else
     		{
				OleDbCommand myCommandInsert = new OleDbCommand();
				myCommandInsert.Connection = conn ;
				// The two SET commands run on the same open connection as the insert, so they are
				// in effect when the insert executes.
				myCommandInsert.CommandText = "SET NULL OFF\r\n" +
				"SET DELETED ON";
				myCommandInsert.ExecuteNonQuery() ;
				
				String desc1 = lbDescription.Text ;
				String desc2 = lbDescription2.Text ;

				//  Change the quote to in. for inches
				desc1 = desc1.Replace( "\"", "in.") ;
				desc2 = desc2.Replace( "\"", "in.") ;
				// An empty id_xref becomes 0, so the Decimal.Parse below has a number to read.
				if( id_xref.Text.Length == 0 )
					id_xref.Text = "0";
				// recvqty is the literal 1 and both dates come from date(), leaving eleven ?
				// marks. These are matched, in the same order, by the eleven parameters added
				// below.
				sSql = "INSERT INTO asndtl ( id_asnctlg, id_item, id_xref, xref, itemcode, desc1, desc2, style, " +
					"recvqty, pkgqty, unitpkg, cost, fdate, ldate ) VALUES (" +
					"?,?,?,?,?,?,?,?,1 ," +
					"?,?" +
		            ",?" +
					",date(),date())" ;
				
				OleDbCommand myCommand2 = new OleDbCommand(sSql, conn) ;
				myCommand2.Parameters.Add(new OleDbParameter("id_asnctlg", nAsnCtlg)) ;
				myCommand2.Parameters.Add(new OleDbParameter("id_item", nItem)) ;
				myCommand2.Parameters.Add(new OleDbParameter("id_xref", Decimal.Parse(id_xref.Text))) ;
				myCommand2.Parameters.Add(new OleDbParameter("xref", lbXRefValue.Text)) ;
				myCommand2.Parameters.Add(new OleDbParameter("itemcode", lbItemCodeValue.Text)) ;
				myCommand2.Parameters.Add(new OleDbParameter("desc1", desc1)) ;
				myCommand2.Parameters.Add(new OleDbParameter("desc2", desc2)) ;
				myCommand2.Parameters.Add(new OleDbParameter("style", style.Text)) ;
				myCommand2.Parameters.Add(new OleDbParameter("pkgqty", Decimal.Parse(lbPkgQtyValue.Text))) ;
				myCommand2.Parameters.Add(new OleDbParameter("unitpkg", Decimal.Parse(lbUnitPkgValue.Text))) ;
				myCommand2.Parameters.Add(new OleDbParameter("cost", Decimal.Parse(lbCostValue.Text))) ;
				myCommand2.ExecuteNonQuery() ;
				lblRecvQtyValue.Text = "1" ;
			}
			}
			finally
			{
				conn.Close() ;
			}
			
			// This line is reached only when the lookup succeeded and no exception left the try
			// block.
			txtItemCode.Text = "";
		}
		/// <summary>
		/// Toggles the item-detail captions and values together. lbDescription2 is not in this set,
		/// so it keeps its current visibility.
		/// </summary>
		private void controlShow( bool vis  )
		{
			lbItemCodeValue.Visible = vis ;
			lbDescription.Visible = vis ;
			lbXRefValue.Visible = vis ;
			lbPkgQtyValue.Visible = vis ;
			lbUnitPkgValue.Visible = vis ;
			lbItemCode.Visible = vis ;
			lbXRef.Visible = vis ;
			lbPkgQty.Visible = vis ;
			lbUnitPkg.Visible = vis ;
			lbQtyRcvd.Visible = vis ;
			lbCost.Visible = vis ;
			lblRecvQtyValue.Visible = vis ;
			lbCostValue.Visible = vis ;
			return ;
		}
		/// <summary>
		/// Registers the script under the fixed key "focus", so repeated calls in one request add
		/// it only once. The lookup uses ctrl.ID, so the element's rendered id must equal that ID.
		/// </summary>
		private void SetFocus(Control ctrl)
		{ 
			string focusScript = "<SCRIPT language=\"javascript\">" + 
				"document.getElementById('" + ctrl.ID + "').focus() </SCRIPT>"; 
			RegisterStartupScript("focus", focusScript); 
		} 
	}
}
