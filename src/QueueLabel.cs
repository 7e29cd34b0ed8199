/*
 * Lets a user enter an item code, passes it to the ItemCheck object held in session under
 * "itmChk", and shows the fields and label type that object exposes afterwards. A check with an
 * empty code does nothing, and the home button goes back to the main menu page named by the
 * MainMenu session object.
 */
namespace norvalor
{
    using System;
    using System.Data.OleDb;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class QueueLabel : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label lblScan;
        protected System.Web.UI.WebControls.TextBox txtItemCode;
        protected System.Web.UI.WebControls.Label lbItemData;
        protected System.Web.UI.WebControls.Button btnChk;
        protected System.Web.UI.WebControls.Label lblErrorMessage;
        protected System.Web.UI.WebControls.Button ButtonHome;
        protected System.Web.UI.WebControls.Label lblLabelType;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Page.SetFocus(txtItemCode.ClientID);
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.btnChk.Click += new System.EventHandler(this.btnChk_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void updatePageControls()
        {
            lbItemData.Text = ((ItemCheck)Session["itmChk"]).cItemChkFields;
            // With no field text configured the page shows a setup error and leaves the label type
            // and the data label's visibility as they were.
            if (lbItemData.Text.Length < 1)
            {
                lblErrorMessage.Text = "No Fields Defined, Please run ItemChkFields.exe";
                return;
            }
            lblLabelType.Text = ((ItemCheck)Session["itmChk"]).cLabelType;
            lbItemData.Visible = true; 
        }

        protected void ButtonHome_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("../" + ((MainMenu)Session["mainMenu"]).getMainPage());

        }

        protected void btnChk_Click(object sender, System.EventArgs e)
        {
            string lcMessage = "";
            if (txtItemCode.Text.Length != 0)
            {
                lcMessage = ((ItemCheck)Session["itmChk"]).CheckItem(txtItemCode.Text);
                txtItemCode.Text = "";
                updatePageControls();
            }
            else
                return;

            // A message from CheckItem always replaces the text set in updatePageControls. With no
            // message, the error line is cleared only when field data was shown, so the "No Fields
            // Defined" text stays in place when both are empty.
            if (lcMessage.Length != 0)
                lblErrorMessage.Text = lcMessage; 
            else if (lbItemData.Text.Length != 0)
                lblErrorMessage.Text = "";
        }

        protected void txtItemCode_TextChanged(object sender, System.EventArgs e)
        {

        }
    }
}
