/*
 * Completes the header of a receiving record. It shows the vendor already held in the first row of
 * the session's Receiving catalog view and takes PO, reference and invoice numbers from the user.
 * It saves them through Receiving.updateAsnCtlg and hands the new record's id to the session's
 * ItemInfo. It then sends the user to item entry or scanning, depending on Receiving.nScan.
 */
namespace norvalor
{
using System; 
using System.Web; 
using System.Web.UI; 
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;

	public class New : System.Web.UI.Page {

		protected System.Web.UI.WebControls.Button ButtonAdd;
		protected System.Web.UI.WebControls.TextBox tbRefNum;

		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.Label lbVendor;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox tbPONum;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.Label Label4;
		protected System.Web.UI.WebControls.TextBox tbIVNum;

		private void Page_Load(object sender, System.EventArgs e)
		{

			// Reads row 0 of AsnCtlgView, so the view must hold at least one row when this page
			// loads; an empty view throws here.
			lbVendor.Text = ((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["vendor"].ToString();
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

		protected void ButtonAdd_Click1(object sender, System.EventArgs e)
		{
			string strPONum = tbPONum.Text;
			string strRefNum = tbRefNum.Text;
			string strIVNum = tbIVNum.Text;
			
			// The trimmed values are what get stored, so " 123 " is saved as "123".
			strPONum = strPONum.Trim();
			strRefNum = strRefNum.Trim(); 
			// After trimming, the values go into row 0 of AsnCtlgView and updateAsnCtlg is called;
			// its returned string is parsed with int.Parse into ItemInfo.iAsnctlgid, so a
			// non-numeric return throws before any redirect.
			strIVNum = strIVNum.Trim();

			// Create a new ASNCTLG
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["pono"] = strPONum;  
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["refno"] = strRefNum;
			((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["invoiceno"] = strIVNum;
			((ItemInfo)Session["ItemInfo"]).iAsnctlgid = int.Parse( ((Receiving)Session["Receiving"]).updateAsnCtlg() );
			((Receiving)Session["Receiving"]).pcPOSelected = ((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["vendor"].ToString()+"  PO#: "+strPONum+" ID#: "+((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["id_asnctlg"].ToString();
			((Receiving)Session["Receiving"]).pcVendor = ((Receiving)Session["Receiving"]).AsnCtlgView[0].Row["vendor"].ToString();

			// pcPOSelected now reads vendor, two spaces, PO and id, e.g. vendor V1, PO 123, id 45
			// gives "V1  PO#: 123 ID#: 45"; an nScan of 0 leads to manual entry, any other value
			// to the scanning page.
			if (((Receiving)Session["Receiving"]).nScan==0)
			Response.Redirect("RecItemEnter.aspx");
			else
				Response.Redirect("RecItemScan.aspx");
		}

		/// <summary>
		/// Leaves without saving, going back to whichever receiving page matches the same nScan
		/// mode.
		/// </summary>
		protected void ButtonHome_Click1(object sender, System.EventArgs e)
		{
			if (((Receiving)Session["Receiving"]).nScan==0)
			Response.Redirect("Recvg.aspx");
			else
			Response.Redirect("RecvgScan.aspx");
		}


	}
}
