namespace norvalor
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    ///		Page that asks for the customer name and finishes the order.
    /// </summary>
    public class CustomerName : System.Web.UI.Page
    {
	    
	    protected System.Web.UI.WebControls.Label lblCustname;
	    protected System.Web.UI.WebControls.TextBox txtCustName;
	    protected System.Web.UI.WebControls.Button btnFinish;

	    private void Page_Load(object sender, System.EventArgs e)
	    {
	        // Only the first request after a fresh load needs focus here, but it is set on every
	        // request, postbacks included.
	        txtCustName.Focus();
			
	        //set up hidden field to postback on Enter key
	        this.Page.RegisterHiddenField(postEventSourceID, "btnFinish");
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
	        this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
	        this.Load += new System.EventHandler(this.Page_Load);

	    }

	    private void btnFinish_Click(object sender, System.EventArgs e)
	    {
	        // An empty name does nothing and shows no message; the order is saved only when a name
	        // is present.
	        if (txtCustName.Text.Length > 0)
	        {
		        //Save current order
		        ((wirelessregister)Session["register"]).Finish( txtCustName.Text );
		
		        // Redirect ends the response here, so nothing after it runs for a saved order.
		        Response.Redirect("OrderComplete.aspx");
	        }
	    }

    }
}
