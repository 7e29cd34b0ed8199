namespace norvalor
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    
    /// <summary>
    ///		Page shown after an order has been completed.
    /// </summary>
    public class OrderComplete : System.Web.UI.Page
    {
	    protected System.Web.UI.WebControls.Label lblGoToReg;
	    protected System.Web.UI.WebControls.Button btnStartOver;
	
	    private void Page_Load(object sender, System.EventArgs e)
	    {
	        // Enter posts back as btnStartOver below, so focus on that button matches what Enter
	        // does.
	        btnStartOver.Focus();
	        //set up hidden field to postback on Enter key
	        this.Page.RegisterHiddenField(postEventSourceID, "btnStartOver");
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

	    protected void btnStartOver_Click1(object sender, System.EventArgs e)
	    {
	        // This starts a new entry screen without the keep flag that UpdateRow passes.
	        Response.Redirect("EnterItems.aspx");
	    }

	    protected void ButtonHome_Click1(object sender, System.EventArgs e)
	    {
	        // The main page name is resolved relative to the parent folder.
	        Response.Redirect("../"+((MainMenu)Session["mainMenu"]).getMainPage());
	    }
    }
}
