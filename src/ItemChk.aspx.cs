/*
 * A page for looking up a single item code. It uses the ItemCheck object kept in session under
 * "itmChk". btnChk_Click passes the typed code to CheckItem and clears the box. updatePageControls
 * then copies the object's cItemChkFields text into lbItemData. Any error text returned by
 * CheckItem goes to lblErrorMessage.
 */
namespace norvalor
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    
    /// <summary>
    /// Summary description for ItemChk.
    /// </summary>
    public class ItemChk : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblScan;
        protected System.Web.UI.WebControls.TextBox txtItemCode;
        protected System.Web.UI.WebControls.Label lbItemData;
        protected System.Web.UI.WebControls.Button btnChk;
        protected System.Web.UI.WebControls.Label lblErrorMessage;
        protected System.Web.UI.WebControls.Button ButtonHome;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.Page.SetFocus(txtItemCode.ClientID);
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChk.Click += new System.EventHandler(this.btnChk_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }


        /// <summary>
        /// Shows the field text produced by the last CheckItem call. An empty string counts as "no
        /// fields configured": it sets the message and returns before making lbItemData visible.
        /// </summary>
        private void updatePageControls()
        {
            lbItemData.Text = ((ItemCheck)Session["itmChk"]).cItemChkFields;

            if (lbItemData.Text.Length < 1)
            {
                lblErrorMessage.Text = "No Fields Defined, Please run ItemChkFields.exe";

                return;
            }

            lbItemData.Visible = true;
        }


        protected void ButtonHome_Click(object sender, System.EventArgs e)
        {
	        // The main page name from the MainMenu session object is relative to the parent
	        // folder, hence the "../" prefix.
	        Response.Redirect("../"+((MainMenu)Session["mainMenu"]).getMainPage());
        }

        protected void btnChk_Click(object sender, System.EventArgs e)
        {
	        string pcError = "";
	        // An empty code returns at once, leaving the label and message from the previous check
	        // on screen.
	        if ( txtItemCode.Text.Length != 0 ) 
	        {
		        // find item record from ITEM or ITEMALT
		        pcError = ((ItemCheck)Session["itmChk"]).CheckItem( txtItemCode.Text );
		
		        txtItemCode.Text = "";
		        updatePageControls( );
	        }
	        else
	        {
                return;
	        }

	        // A non-empty result from CheckItem is shown as the error. The message is cleared only
	        // when field text exists, so the "No Fields Defined" message from updatePageControls
	        // survives this step.
	        if (pcError.Length != 0)
	        {
		        lblErrorMessage.Text = pcError; 
	        }
	        else if (lbItemData.Text.Length != 0)
	        {
		        lblErrorMessage.Text = "";
	        }

        }

        protected void txtItemCode_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
