/*
 * Asks a yes or no question and only redirects: Yes goes to RecSerialEnter.aspx and No to
 * RecItemEnter.aspx, with no state read or written.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace norvalor
{
    public class recSerialChooseEnter : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Button buttonYes;
        protected System.Web.UI.WebControls.Button buttonNo;

        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// The Click handlers are wired here in code, and Page_Load is empty, so a plain load just
        /// renders the question.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonYes.Click += new System.EventHandler(this.buttonYes_Click);
            this.buttonNo.Click += new System.EventHandler(this.buttonNo_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void buttonNo_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("RecItemEnter.aspx");
        }

        private void buttonYes_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("RecSerialEnter.aspx");
        }
   }
}
