/*
 * Builds a row of letter buttons, one for each distinct first letter of vendor names, and stores
 * the chosen letter in the session's Receiving object before moving to ChooseVendor.aspx. The
 * buttons are created in Page_Load on every request, postbacks included, because dynamically added
 * controls must exist again before ASP.NET can raise their Click events. ButtonHome returns to one
 * of two receiving pages depending on Receiving.nScan.
 */
namespace norvalor
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Data.OleDb;
    using System.Configuration;
    

    public class FilterVendor : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
        private System.Data.DataSet ds = new DataSet();
        private DataRowView rowView;
        

        private void Page_Load(object sender, System.EventArgs e)
        {
            OleDbConnection thisConnection = new OleDbConnection();
            thisConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];

            OleDbDataAdapter thisAdapter;

            // Each letter is the uppercased first character of fname and lname joined and trimmed,
            // so a vendor with a blank fname and an lname of " smith" gives "S"; deleted rows are
            // left out and the letters come back sorted. Fill opens and closes the connection
            // itself.
            thisAdapter = new OleDbDataAdapter("select distinct uppe(left(allt(fname+lname),1)) as firstletter from vendor where !deleted() order by 1", thisConnection);
            thisAdapter.Fill(ds, "vendor");

            Button thisButton = null;

            if (ds.Tables["vendor"].Rows.Count != 0)
            {
                for (int i = 0; i < ds.Tables["vendor"].Rows.Count; i++)
                {
                    rowView = ds.Tables["vendor"].DefaultView[i];

                    // create a filter button for the vendor letter
                    thisButton = new Button();
                    thisButton.Text = rowView.Row[0].ToString();
                    // Trim drops any padding returned around the letter.
                    thisButton.Text = thisButton.Text.Trim();
                    thisButton.Width = Unit.Parse("40");

                    ButtonPlaceHolder.Controls.Add(thisButton);
                    ButtonPlaceHolder.Controls.Add(new LiteralControl("&nbsp;&nbsp;"));

                    // IDs are the loop index, 0, 1, 2 and so on, and match across postbacks as
                    // long as the query returns the same letters in the same order.
                    thisButton.ID = i.ToString();
                    // add the onClick event
                    thisButton.Click += new EventHandler(ButtonFilterVendor_Click);
                }
            }
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: The designer requires this call in order to operate.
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void ButtonFilterVendor_Click(object sender, System.EventArgs e)
        {
            ((Receiving)Session["Receiving"]).cVendorFilter = ((Button)sender).Text;
            Response.Redirect("ChooseVendor.aspx");
        }
        protected void ButtonHome_Click1(object sender, System.EventArgs e) {
            // An nScan of 0 leads to Recvg.aspx; any other value, negative ones included, leads to
            // RecvgScan.aspx.
            if (((Receiving)Session["Receiving"]).nScan == 0)
                Response.Redirect("Recvg.aspx");
            else
                Response.Redirect("RecvgScan.aspx");
        }
   }
}
