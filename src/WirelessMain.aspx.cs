using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace norvalor
{
	/// <summary>
	/// Summary description for WirelessMain.
	/// </summary>
	public class WirelessMain : System.Web.UI.Page
	{
        public string cUserName = "";

        protected System.Web.UI.WebControls.Label lblMainMessage;
        protected System.Web.UI.WebControls.DataList dlMenu;
        protected System.Web.UI.WebControls.Label lblErrorMessage;

        /// <summary>
        /// The menu is built only on first load. On a postback the data list restores from view
        /// state, while the session menu table may be empty.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                /// clears the menu data and rebuilds the controls
                /// used for this web page.
                updatePageControls();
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

        private void InitializeComponent()
        {    
            this.dlMenu.SelectedIndexChanged += new System.EventHandler(this.dlMenu_SelectedIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dlMenu_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        public void dlMenu_Button_Clicked(Object sender, DataListCommandEventArgs e)
        {
            int i = e.Item.ItemIndex;

            /// see if we've refreshed this web page thus the data is blank. prompt to reselect.
            /// this only happens if a user refreshes any page. other wise data is always != 0
            int nRows = ((MainMenu)Session["mainMenu"]).WrlessMenu.Rows.Count;
            // An empty menu table means the session data was cleared, for example by a refresh.
            // Then the index cannot be resolved, so the menu is rebuilt and the user asked again.
            if (nRows > 0)
            {
                Response.Redirect(((MainMenu)Session["mainMenu"]).getRedirectUrl(i));
            }
            else
            {
                updatePageControls();
                lblErrorMessage.Text = "This page had to be refreshed, please choose again.";
            }
        }
        /// <summary>
        /// Clears and reloads the session menu, then rebinds the list so item indexes match the
        /// session rows.
        /// </summary>
        public void updatePageControls()
        {
            ((MainMenu)Session["mainMenu"]).clearWrlessMenu();
            lblMainMessage.Text = ((MainMenu)Session["mainMenu"]).getMainMessage();
            lblErrorMessage.Text = ((MainMenu)Session["mainMenu"]).getMenuList();

            dlMenu.DataSource = ((MainMenu)Session["mainMenu"]).WrlessMenuView;
            dlMenu.DataBind();
        }

	}
}
