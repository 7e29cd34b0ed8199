namespace norvalor {
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///	Summary description for ChooseVendorScan.
/// </summary>
public class ChooseVendorScan : System.Web.UI.Page
{
	protected System.Web.UI.WebControls.Label Label1;
	protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;

	private DataRowView rowView;

	DataSet ds = new DataSet();

	/// <summary>
	/// The vendor table is refilled on every request, including postbacks, so the buttons exist
	/// again when their click event is raised.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
            OleDbConnection myConnection = new OleDbConnection();

            myConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

            OleDbDataAdapter myDataAdapter = new OleDbDataAdapter("select fname, lname, id_vend, vendor from vendor", myConnection);
            myDataAdapter.Fill(ds, "vendor");

            Button button = null;



            if (ds.Tables["vendor"].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables["vendor"].Rows.Count; i++)
                {
                    rowView = ds.Tables["vendor"].DefaultView[i];

                    button = new Button();
                    // The button caption is the first name and last name joined with no separator.
                    button.Text = rowView.Row[0].ToString() + rowView.Row[1].ToString();

                    ButtonPlaceHolder.Controls.Add(button);
                    ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>"));
                    // The ID is the row index, which the click handler parses to find the vendor
                    // row again.
                    button.ID = i.ToString();

                    // Update any buttons that are clicked
                    button.Click += new System.EventHandler(ButtonUseVendor_Click);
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
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion

    /// <summary>
    /// Set the information about the selected vendor
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void ButtonUseVendor_Click(object sender, System.EventArgs e)
	{

		// The ID always comes from a row index, so it is never negative here.
		int i = int.Parse(((Button) sender).ID);

        // Clear the receiving class tables of any information that
        // we might have left over
        ((Receiving) Session["Receiving"]).clearTables();

		if (i != -1)
		{
			// Clear the row and any remaining info
			((Receiving) Session["Receiving"]).AsnCtlg.Clear();

            // Get the row that was clicked
            rowView = ds.Tables["vendor"].DefaultView[i];

            // AsnCtlg is cleared first, so it holds exactly this one vendor row when New.aspx
            // reads row zero.
            DataRow newRow = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow();
			newRow["id_vend"] = rowView[2];
			newRow["vendor"] = rowView[3];
			
			// Add the row
			((Receiving) Session["Receiving"]).AsnCtlg.Rows.Add(newRow);

            // Show the add new PO screen
			Response.Redirect("New.aspx");
                
		}
	}

}
}
