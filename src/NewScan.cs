namespace norvalor {
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///	Summary description for NewScan.
/// </summary>
public class NewScan : System.Web.UI.Page
{
	protected System.Web.UI.WebControls.Button ButtonAdd;
	protected System.Web.UI.WebControls.TextBox tbRefNum;
	protected System.Web.UI.WebControls.Label Label1;
	protected System.Web.UI.WebControls.Label lbVendor;
	protected System.Web.UI.WebControls.Label Label2;
	protected System.Web.UI.WebControls.TextBox tbPONum;
	protected System.Web.UI.WebControls.Label Label3;
    protected System.Web.UI.WebControls.Label Label4;
    protected System.Web.UI.WebControls.TextBox tbIVNum;

	/// <summary>
	/// Row zero of AsnCtlgView must already exist, set when a vendor was chosen.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
		lbVendor.Text = ((Receiving) Session["Receiving"]).AsnCtlgView[0].Row["vendor"].ToString();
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
		this.ButtonAdd.Click += new System.EventHandler(this.ButtonAdd_Click);
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion

    /// <summary>
    /// Add function updates the asnCtlg table and creates the asnCtlg_id to be used in asnDtl
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
	private void ButtonAdd_Click(object sender, System.EventArgs e)
	{
		// The entered numbers are trimmed and written to row zero, then saved; the returned ID is
		// parsed as an int for later detail rows.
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
		((ItemInfo) Session["ItemInfo"]).iAsnctlgid = int.Parse(((Receiving) Session["Receiving"]).updateAsnCtlg());

		// Go to the newitem page
		Response.Redirect("RecItemScan.aspx");
	}

}

}
