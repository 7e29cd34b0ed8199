/*
 * Lists vendors whose first-plus-last name starts with the filter letter held in the session's
 * Receiving object, shows one button per vendor, and on a click copies that vendor's id and name
 * into Receiving.AsnCtlg before going to New.aspx. Page_Load rebuilds the buttons on every
 * request, postbacks included, so the dynamic buttons exist again when ASP.NET raises their Click
 * event. The Home handler returns to Recvg.aspx or RecvgScan.aspx depending on Receiving.nScan.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Configuration;

namespace norvalor
{
	/// <summary>
	/// Summary description for ChooseVendor.
	/// </summary>
	public class ChooseVendor : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
		/// <summary>
		/// Filled fresh on each request by Page_Load; the click handler reads the same rows later
		/// in that request.
		/// </summary>
		DataSet ds = new DataSet();
		DataRowView rowView;
		private void Page_Load(object sender, System.EventArgs e)
		{
			OleDbConnection connection = new OleDbConnection();
			connection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			// The ? placeholder is filled by position from the parameter added next; "order by 2,
			// 1" sorts by lname, then fname.
			OleDbDataAdapter aVendor = new OleDbDataAdapter("select fname, lname, id_vend, vendor from vendor where uppe(left(allt(fname+lname),1)) = allt(?) order by 2, 1", connection);
			aVendor.SelectCommand.Parameters.Add(new OleDbParameter("vendorFilter", ((Receiving)Session["Receiving"]).cVendorFilter));
			aVendor.Fill(ds, "vendor");
			Button b = null;
			if(ds.Tables["vendor"].Rows.Count != 0)
			{
				for(int i=0; i<ds.Tables["vendor"].Rows.Count; i++)
				{
					rowView = ds.Tables["vendor"].DefaultView[i];
					b = new Button();
					b.Text = rowView.Row[0].ToString().Trim() + " " + rowView.Row[1].ToString().Trim();
					b.Text = b.Text.Trim();
					ButtonPlaceHolder.Controls.Add(b);
					ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>"));
					// The row index becomes the button ID, so the third vendor gets ID "2", which
					// ButtonUseVendor_Click parses back to find its row.
					b.ID = i.ToString();
					b.Click += new EventHandler(ButtonUseVendor_Click);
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ButtonUseVendor_Click(object sender, System.EventArgs e)
		{
			int index = int.Parse(((Button)sender).ID);
			((Receiving)Session["Receiving"]).clearTables();
			if(index != -1)
			{
				((Receiving)Session["Receiving"]).AsnCtlg.Clear();
				// Page_Load has already refilled ds in this request, because Load runs before
				// control click events, so the index points at the row that was shown if the query
				// returns the same rows in the same order.
				rowView = ds.Tables["vendor"].DefaultView[index];
				DataRow newRow = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow();
				// Positions 2 and 3 are id_vend and vendor, following the column order of the
				// select list.
				newRow["id_vend"] = rowView[2];
				newRow["vendor"] = rowView[3];
				((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(newRow);
				Response.Redirect("New.aspx");
			}
		}

		protected void ButtonHome_Click1(object sender, System.EventArgs e)
		{
			// Zero goes to Recvg.aspx; any other value goes to RecvgScan.aspx.
			if(((Receiving)Session["Receiving"]).nScan==0)
			{
				Response.Redirect("Recvg.aspx");
			}
			else
			{
				Response.Redirect("RecvgScan.aspx");
			}
		}
	}
}
