/*
 * Handles manual item entry when receiving against the record chosen earlier. The user types an
 * item code; the session's ItemInfo checks it against the vendor in Receiving.pcVendor and loads
 * its row into ItemView. The page then shows the item and asks for quantity and cost. Adding
 * writes an asndtl line for that record, either raising the quantity on the item's existing line
 * or inserting a new one. Items that need serial numbers are sent on to serial entry. Every step
 * reads and writes row 0 of ItemView, so CheckItem must succeed before an add.
 */
namespace norvalor
{
using System; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

	public class RecItemEnter : System.Web.UI.Page {
		protected System.Web.UI.WebControls.TextBox txtItemCode;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblErrorMessage;
		protected System.Web.UI.WebControls.Button ButtonFinish;
		protected System.Web.UI.WebControls.Label lbQtyRcvd;
		protected System.Web.UI.WebControls.TextBox tbQtyRcvd;
		protected System.Web.UI.WebControls.Label lbCost;
		protected System.Web.UI.WebControls.TextBox tbCost;
		protected System.Web.UI.WebControls.Button ButtonAdd;
		protected System.Web.UI.WebControls.Label lbItemData;
		protected System.Web.UI.WebControls.Label lblScan;
		protected System.Web.UI.WebControls.Label lblRecQtyValue;
		protected System.Web.UI.WebControls.Label lblRecQty;
		protected System.Web.UI.WebControls.Label lblPOSelected;
		protected int nFocus;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// pcPOSelected is the label built when the receiving record was saved.
			lblPOSelected.Text = "Vend: "+ ((Receiving)Session["Receiving"]).pcPOSelected;
			txtItemCode.Focus();
			// Records Button1 as the postback event source, so a submit that names no button, such
			// as pressing Enter in a text box, still raises Button1's click.
			this.Page.RegisterHiddenField(postEventSourceID, "Button1");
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		/// <summary>
		/// Covers both steps from one submit: a filled quantity box means the user is adding, so
		/// the add handler runs instead; otherwise the code in txtItemCode is looked up.
		/// </summary>
		protected void Button1_Click1(object sender, System.EventArgs e)
		{

			// Check to see if we're adding the item to the ASNDTL table
			if( tbQtyRcvd.Text.Length > 0 )
			{
				ButtonAdd_Click1(sender, e);
				return;
			}

			// Disable all control that need to be hidden.
			controlShow(false);

			string errorMessage = "";
			if( txtItemCode.Text.Length != 0 )
			{
				// Check to see if the item should be in the ASNDTL table for this vendor.
				errorMessage = ((ItemInfo)Session["ItemInfo"]).CheckItem(txtItemCode.Text, ((Receiving)Session["Receiving"]).pcVendor);
			}
			else
			{
				errorMessage = "No item entered";
			}
			// An empty message from CheckItem means the item was found and ItemView row 0 now
			// holds it.
			if( errorMessage.Length == 0 )
			{	// Item should be in the list.
					// Display the information on the item on the screen.
					lblRecQtyValue.Text = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"].ToString();
					updatePageControls();
					tbQtyRcvd.Focus();
			}

			// The code box is emptied on success and failure alike, ready for the next entry.
			lblErrorMessage.Text = errorMessage;
			txtItemCode.Text = "";
		}

		/// <summary>
		/// Shows cRecvItemFields when it is not empty, otherwise builds an HTML block from ItemView
		/// row 0; either way it refreshes received quantity and cost, empties the quantity box and
		/// enables the inputs.
		/// </summary>
		private void updatePageControls()
		{
			lbItemData.Text = ((ItemInfo)Session["ItemInfo"]).cRecvItemFields;
			if( lbItemData.Text.Length < 1 )
			{
				lbItemData.Text = "ItemCode: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString()+
						"<br>"+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc1"].ToString()+" "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc2"].ToString()+
							"<br>Cross Ref #: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["xref"].ToString()+
							"<br>Package Qty: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["pkgqty"].ToString()+
							"<br>Unit Package: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["unitpkg"].ToString()+
							"<br>QoH: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["qoh"].ToString()+
							"<br>On Order: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["onordqty"].ToString()+
							"<br>Committed: "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["commitqty"].ToString();
			}
			lblRecQtyValue.Text = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"].ToString();
			tbCost.Text = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["cost"].ToString();
			tbQtyRcvd.Text = "";
			controlShow(true);
		}

		protected void ButtonAdd_Click1(object sender, System.EventArgs e)
		{
			// Add the Item to thw list.
			string cost = "";	// Cost per item.
			string qtyRec = "";	// Quantity being received.
			cost = tbCost.Text;
			qtyRec = tbQtyRcvd.Text;
			// Lengths are checked before parsing: quantity must be 1 to 5 characters and cost 1 to
			// 10, so "123456" is refused as a quantity before any number check.
			if( qtyRec.Length < 1 )
			{
				lblErrorMessage.Text = "Error: No value entered for quantity received.";
				return;
			}
			if( qtyRec.Length > 5 )
			{
				lblErrorMessage.Text = "Error: Invalid Quantity Received.";
				return;
			}
	
			if( cost.Length < 1 )
			{
				lblErrorMessage.Text = "Error: No value entered for cost.";
				return;
			}
			if( cost.Length > 10 )
			{
				lblErrorMessage.Text = "Error: Invalid Cost.";
				return;
			}
			
			double nCost;
			double nQtyRec;
			try
			{
				// Both must parse as double in the current culture; on failure the database is
				// left untouched, though nothing has been written to ItemView yet either.
				nCost = double.Parse( cost );
				nQtyRec = double.Parse( qtyRec );
			}
			catch ( FormatException )
			{
				lblErrorMessage.Text = "Error: Cost and Quantity Received must be numbers.";
				return;
			}

			((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["cost"] = cost;
			((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = qtyRec;


			OleDbConnection conn1 = new OleDbConnection(System.Configuration.ConfigurationSettings.AppSettings["DataPath"]);
			conn1.Open();
			try
			{
			// Looks for a line not marked deleted for this record and item code, comparing trimmed
			// upper-case codes on both sides.
			string sqlStr = "select recvqty,id_asndtl from asndtl where !deleted() and id_asnctlg == "+((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asnctlg"].ToString()+" and allt(uppe(itemcode)) == allt(uppe(?))";

			OleDbDataAdapter qryAsndtl = new OleDbDataAdapter(sqlStr, conn1);
			qryAsndtl.SelectCommand.Parameters.AddWithValue("itemcode", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString());
			DataSet ds = new DataSet();
			qryAsndtl.Fill(ds, "asndtl");

			DataRowView curRow = null;
			string cmdstr = null;
			double recvQty = 0;
			OleDbCommand cmd = null;

			

			// If the item already has a line on this receipt, the new quantity is added to it,
			// e.g. 6 received plus 4 gives 10, and no second line is made; the cost entered
			// replaces the line's cost.
			if (ds.Tables["asndtl"].Rows.Count != 0)
			{
					curRow = ds.Tables["asndtl"].DefaultView[0];
					recvQty = double.Parse(curRow.Row["recvqty"].ToString()); 
					recvQty = recvQty+ Convert.ToDouble(qtyRec); 
				
					cmdstr = "update asndtl set ldate = date(), recvqty = "+recvQty.ToString()+", cost = ? where id_asndtl == "+curRow.Row["id_asndtl"].ToString();
					cmd = new OleDbCommand(cmdstr, conn1);
					cmd.Parameters.AddWithValue("cost", nCost);
					cmd.ExecuteNonQuery();
				    
					((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = recvQty;
               		// The merged total is kept in ItemView for display; returning here skips the
               		// serial-number redirect below.
               		updatePageControls();
				    return ;

			}

			OleDbCommand cmd1 = new OleDbCommand();
			cmd1.Connection = conn1 ;
			// SET NULL OFF and SET DELETED ON are sent as one command on this connection, before
			// the insert and the id query that follow.
			cmd1.CommandText = "SET NULL OFF\r\nSET DELETED ON";
			cmd1.ExecuteNonQuery();

			string desc1 = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc1"].ToString();
			string desc2 = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc2"].ToString();
			// A double quote in a description becomes "in.", e.g. 3" pipe is stored as 3in. pipe.
			desc1 = desc1.Replace("\"", "in.");
			desc2 = desc2.Replace("\"", "in.");

				// id_xref is placed as a bare literal in the value list, so an empty value is set
				// to 0 to keep the list well formed.
				if(((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"].ToString().Length==0)
					((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"] = 0;

			cmd1.CommandText = "INSERT INTO asndtl ( id_asnctlg, id_item, id_xref, xref, itemcode, desc1, desc2, style, recvqty, pkgqty, unitpkg, cost, fdate, ldate ) VALUES ("+
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asnctlg"].ToString()+','+
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_item"].ToString()+','+
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"].ToString()+','+
				"?"+','+
				"?"+','+
				"?"+','+
				"?"+','+
				"?"+','+
				"?"+','+
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["pkgqty"].ToString()+','+
				((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["unitpkg"].ToString()+','+
				"?"+','+
				"date()"+','+
				"date()"+
				")";
			// OleDb parameters are positional, so these must be added in the order of the ? marks:
			// xref, itemcode, desc1, desc2, style, recvqty, cost; the names play no part in
			// matching.
			cmd1.Parameters.AddWithValue("xref", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["xref"].ToString());
			cmd1.Parameters.AddWithValue("itemcode", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString());
			cmd1.Parameters.AddWithValue("desc1", desc1);
			cmd1.Parameters.AddWithValue("desc2", desc2);
			cmd1.Parameters.AddWithValue("style", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["style"].ToString());
			cmd1.Parameters.AddWithValue("recvqty", nQtyRec);
			cmd1.Parameters.AddWithValue("cost", nCost);
			
			cmd1.ExecuteNonQuery();

			// Gets the new id: the newest line of this item on this receipt.
			string sql = "SELECT max(id_asndtl) as id_asndtl FROM asndtl WHERE id_asnctlg == ? and id_item == ?";
			OleDbDataAdapter cmd2 = new OleDbDataAdapter(sql,conn1);
			cmd2.SelectCommand.Parameters.AddWithValue("id_asnctlg", Convert.ToDecimal(((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asnctlg"].ToString()));
			cmd2.SelectCommand.Parameters.AddWithValue("id_item", Convert.ToDecimal(((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_item"].ToString()));
			DataSet ds1 = new DataSet();
			cmd2.Fill(ds1,"id");
			// The id is written into ItemView row 0 alongside the cost and quantity saved above.
			DataRowView curRow1 = ds1.Tables["id"].DefaultView[0];
			((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asndtl"] = curRow1["id_asndtl"];  
			}
			finally
			{
			// Runs on every path out of the try, including the early return after a merge.
			conn1.Close();
			}

			// Disable all controls on the screen.
			controlShow(false);
		
			// If itemCode needs serial numbers show screen to enter them.
			if( ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_serialg"].ToString() != "0" )
			{
				Response.Redirect("RecSerialChooseEnter.aspx");
			}
			else
			{
				txtItemCode.Focus();
			}
			updatePageControls();
		}
	
		/// <summary>
		/// Enables or disables the quantity and cost inputs and the add button, and shows or hides
		/// the item details and received quantity; false is set before each lookup and after each
		/// add.
		/// </summary>
		private void controlShow( bool vis )
		{
			lblRecQty.Enabled = vis;
			ButtonAdd.Enabled = vis;
			lbQtyRcvd.Enabled = vis;
			lbCost.Enabled = vis;
			tbQtyRcvd.Enabled = vis;
			tbCost.Enabled = vis;
			lbItemData.Visible = vis;
			lblRecQtyValue.Visible = vis;
		}

		private void insertAsnsrl( int qtyRec )
		{
			OleDbCommand cmd = new OleDbCommand();
			cmd.CommandText = "SET NULL OFF\r\nSET DELETED ON";
			cmd.ExecuteNonQuery();

			string cmdText = "INSERT INTO asnsrl ( id_asndtl, id_serial, serial ) VALUES ( 0, 0, "+'"'	+tbQtyRcvd.Text+'"'+")";
		}

		/// <summary>
		/// Always returns to Recvg.aspx, whatever nScan is.
		/// </summary>
		protected void ButtonFinish_Click1(object sender, System.EventArgs e)
		{
			Response.Redirect("Recvg.aspx");
		}
	}
}
