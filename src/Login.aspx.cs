namespace norvalor
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;    
    using System.Web.Security;

    /// <summary>
    /// Summary description for Login.
    /// </summary>
    public class Login : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button btnLogin;
        protected System.Web.UI.WebControls.Label lblUserName;
        protected System.Web.UI.WebControls.Label lblPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtUserName;
	    protected System.Web.UI.WebControls.Label Msg;

        private void Page_Load(object sender, System.EventArgs e)
        {
			txtUserName.Focus();

			//set up hidden field to postback on Enter key
            ClientScript.RegisterHiddenField(postEventSourceID, "btnLogin");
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
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            this.txtPassword.TextChanged += new System.EventHandler(this.txtPassword_TextChanged);
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void btnLogin_Click(object sender, System.EventArgs e)
        {
		    // checkUsers returns "" on success, or otherwise the message to display.
		    string rc = ((WLogin)Session["Login"]).checkUsers(txtUserName.Text, txtPassword.Text);
		
		    if (rc.Equals(""))
		    {
                string cookiePath = FormsAuthentication.GetRedirectUrl( txtUserName.Text, false).Trim();
                int startName = cookiePath.LastIndexOf("/")+1;
                int endName = cookiePath.LastIndexOf(".")-startName;
                cookiePath = "."+cookiePath.Substring(startName, endName) + "Auth";

                // The false argument gives a non-persistent cookie that lasts only for the browser
                // session.
                HttpCookie authCookie = FormsAuthentication.GetAuthCookie(txtUserName.Text, false);

				// Force the authentication cookie to the name configured for this application.
				authCookie.Name = ".WIRELESSIMSAUTH";  //FormsAuthenticationModule - _config.Name
                Response.Cookies.Add(authCookie);
			    // GetRedirectUrl returns the requested return page, or the configured default page
			    // when there is none.
			    Response.Redirect(FormsAuthentication.GetRedirectUrl( txtUserName.Text, false));  // redirects to the page the user was last trying to go to
		    }
		    else
		    {
			    // The message is either "Invalid UserName" or "Invalid Password".
			    Msg.Text = rc;
		    }
        }



        private void txtUserName_TextChanged(object sender, System.EventArgs e)
        {
        }

        private void txtPassword_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
