/*
 * Lists the count groups of the session's PhysicalCount object as one button each. When a button
 * is clicked, it records that group's position in the object and sends the user to ItemScan.aspx.
 * Page_Load rebuilds the buttons on every request, postbacks included, so the clicked button
 * exists again when ASP.NET raises its Click event.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace norvalor
{
    /// <summary>
    /// Description of ChooseGroupScan.
    /// </summary>
    public class ChooseGroupScan : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
        protected System.Web.UI.WebControls.Label lblMessage;



        private void Page_Load(object sender, System.EventArgs e)
        {
            /// session data declared in Global.asax    
            ((PhysicalCount)Session["physCnt"]).clearCountGroups();
            lblMessage.Text = ((PhysicalCount)Session["physCnt"]).getCountGroups();

            Button Btn = null;
            for ( int i = 0; i < ((PhysicalCount)Session["physCnt"]).CountGroupView.Count; i++ )
            {
                Btn = new Button();
                Btn.Text = ((PhysicalCount)Session["physCnt"]).CountGroupView[i].Row["name"].ToString().Trim();
                ButtonPlaceHolder.Controls.Add( Btn );
                this.ButtonPlaceHolder.Controls.Add( new LiteralControl( "<br>" ) );
                // The ID is the row's position in CountGroupView, for example "2" for the third
                // button, which Names_Button_Clicked parses back into that index.
                Btn.ID = i.ToString();
                // The handler must be attached on every request, before postback events are
                // raised, or a click on a rebuilt button would be ignored.
                Btn.Click += new EventHandler( this.Names_Button_Clicked );
            }
        }
        #region Web Form Designer generated code
        override protected void OnInit( EventArgs e )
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



        protected void Names_Button_Clicked( object sender, EventArgs e )
        {
            // Only buttons built in Page_Load carry this handler, and their IDs are plain
            // integers, so the parse yields the view index passed to assignIdCount.
            int nID = int.Parse( ((Button)sender).ID );
            ( (PhysicalCount)Session["physCnt"] ).assignIdCount( nID );
            Response.Redirect( "ItemScan.aspx" );
        }
        protected void ButtonHome_Click1( object sender, EventArgs e )
        {
            Response.Redirect( "../" + ((MainMenu)Session["mainMenu"]).getMainPage() );
        }
    }
}
