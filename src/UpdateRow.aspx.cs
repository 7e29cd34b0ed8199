/*
 * Edits a single line of the wirelessregister order held in session. The line index comes from the
 * "row" query string on every request, so every postback must keep that parameter in the URL. The
 * first request fills the labels and quantity box from Register.Rows[row]. Update and Remove pass
 * the same index to the register and return to EnterItems.aspx with keep=true.
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    
    /// <summary>
    ///		Summary description for UpdateRow.
    /// </summary>
    public class UpdateRow : System.Web.UI.Page
    {
	    protected System.Web.UI.WebControls.Label lblItemcode;
	    protected System.Web.UI.WebControls.Label lblDesc;
	    protected System.Web.UI.WebControls.Button btnUpdate;
	    protected System.Web.UI.WebControls.Button btnRemove;
	    protected System.Web.UI.WebControls.Label lblPrice;
	    protected System.Web.UI.WebControls.TextBox txtQty;
	    protected int row;

	    private void Page_Load(object sender, System.EventArgs e)
	    {
	        // Read on every request. A missing or non-numeric "row" makes int.Parse throw.
	        row = int.Parse(Request.QueryString["row"]);

	        // Filling only on the first load keeps the user's edited quantity on postback.
	        if (!(IsPostBack))
	        {
		        DataRow currentRow = ((wirelessregister)Session["register"]).Register.Rows[row];

		        lblItemcode.Text = currentRow["Itemcode"].ToString();
		        lblDesc.Text = currentRow["Desc1"].ToString();
		        lblPrice.Text = currentRow["Price"].ToString();
		        txtQty.Text = currentRow["Qty"].ToString();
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
	        this.Load += new System.EventHandler(this.Page_Load);
	    }

        protected void btnRemove_Click(object sender, System.EventArgs e)
        {
	        ((wirelessregister)Session["register"]).RemoveItem(row);

	        // keep=true is passed back to EnterItems.aspx.
	        Response.Redirect("EnterItems.aspx?keep=true");
        }

        protected void btnUpdate_Click(object sender, System.EventArgs e)
        {
	        decimal qty;
	        // Text that is not a decimal makes the handler return without any message, and the
	        // page stays as it is.
	        if (!decimal.TryParse(txtQty.Text, out qty))
	            return;

	        ((wirelessregister)Session["register"]).UpdateItem(row, qty);

	        // Same return path as remove, after UpdateItem applies the new quantity.
	        Response.Redirect("EnterItems.aspx?keep=true");
        }

    }
}
