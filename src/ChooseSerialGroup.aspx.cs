/*
 * Shows one button per serial group in the session's SerialVerify object, labelled with the row's
 * desc column. On a click it stores the chosen group's position there and redirects to
 * SrlVerify.aspx. Page_Load rebuilds the same buttons in the same order on every request, so a
 * postback can match the clicked button and raise Names_Button_Clicked.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace norvalor
{
    /// <summary>
    /// Description of ChooseSerialGroup.
    /// </summary>
    public class ChooseSerialGroup : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Button btnQuit;
        protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
        protected System.Web.UI.WebControls.Label lblMessage;


        private void Page_Load(object sender, System.EventArgs e)
        {
            /// session data declared in Global.asax 
            ((SerialVerify)Session["srlVerify"]).clearSerialG();
            lblMessage.Text = ((SerialVerify)Session["srlVerify"]).getSerialG();

            Button Btn = null;
            for (int i = 0; i < ((SerialVerify)Session["srlVerify"]).SerialGView.Count; i++)
            {
                Btn = new Button();
                Btn.Text = ((SerialVerify)Session["srlVerify"]).SerialGView[i].Row["desc"].ToString().Trim();
                ButtonPlaceHolder.Controls.Add(Btn);
                this.ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>"));
                // IDs follow row order in SerialGView, so button "0" stands for the first row;
                // this number is what assignIdSerialG later receives.
                Btn.ID = i.ToString();
                Btn.Click += new EventHandler(this.Names_Button_Clicked);
            }
        }
        public void Names_Button_Clicked(Object sender, EventArgs e)
        {
            // The sender is one of the buttons created in Page_Load, so its ID string converts
            // back into the view index.
            int nID = int.Parse(((Button)sender).ID);
            ((SerialVerify)Session["srlVerify"]).assignIdSerialG(nID);
            Response.Redirect("SrlVerify.aspx");
        }
        #region Web Form Designer generated code
        /// <summary>
        /// InitializeComponent attaches Page_Load to the Load event before the base class runs its
        /// own initialization.
        /// </summary>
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void dlNames_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        protected void ButtonHome_Click1( object sender, EventArgs e )
        {
            Response.Redirect( "../" + ((MainMenu)Session["mainMenu"]).getMainPage() );
        }
    }
}
