/*
 * Records received items for the purchase order chosen earlier in the receiving flow.
 * ButtonAdd_Click1 validates the scanned code through the ItemInfo session object, shows the item
 * details from row 0 of its ItemView, then adds one unit to the matching asndtl record for the
 * item's id_asnctlg, inserting a new record with a quantity of 1 when none exists. Both the
 * session row's recvqty and the database are updated, so the displayed quantity follows the stored
 * one. Finish returns to RecvgScan.aspx.
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Configuration;
    using System.ComponentModel;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class RecItemScan : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtItemCode;
        protected System.Web.UI.WebControls.Label lblErrorMessage;
        protected System.Web.UI.WebControls.Button ButtonFinish;
        protected System.Web.UI.WebControls.Button ButtonAdd;
        protected System.Web.UI.WebControls.Label lbItemData;
        protected System.Web.UI.WebControls.Label lblRecQty;
        protected System.Web.UI.WebControls.Label lblRecQtyValue;
        protected System.Web.UI.WebControls.Label lblScan;
        protected System.Web.UI.WebControls.Label lblPOSelected;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The selected PO text comes from the Receiving session object, so this page expects
            // that object to be present already.
            lblPOSelected.Text = ((Receiving)Session["Receiving"]).pcPOSelected;
            txtItemCode.Focus();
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
            this.Load += new System.EventHandler(this.Page_Load);

        }

        private void updatePageControls()
        {
            // cRecvItemFields, when not empty, replaces the built-in summary; otherwise a fixed
            // block of item fields separated by <br> is shown. Every read uses row 0 of ItemView,
            // so this is called only after CheckItem has returned no message.
            lbItemData.Text = ((ItemInfo)Session["ItemInfo"]).cRecvItemFields;
            if (lbItemData.Text.Length < 1)
                lbItemData.Text = "ItemCode: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString() + "<br>" + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc1"].ToString() + " " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc2"].ToString() + "<br>Cross Ref #: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["xref"].ToString() + "<br>Package Qty: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["pkgqty"].ToString() + "<br>Unit Package: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["unitpkg"].ToString() + "<br>QoH: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["qoh"].ToString() + "<br>On Order: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["onordqty"].ToString() + "<br>Committed: " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["commitqty"].ToString();
            lblRecQtyValue.Text = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"].ToString();
            controlShow(true);
        }

        protected void ButtonAdd_Click1(object sender, System.EventArgs e)
        {
            // Details are hidden first so a failed lookup leaves no stale item on screen; they are
            // shown again only through updatePageControls.
            controlShow(false);
            string lcMessage = "";
            if (txtItemCode.Text.Length != 0)
                lcMessage = ((ItemInfo)Session["ItemInfo"]).CheckItem(txtItemCode.Text, ((Receiving)Session["Receiving"]).pcVendor);
            else
                lcMessage = "No item entered! " + txtItemCode.Text.Length.ToString();


            // CheckItem returns an empty string on success; any text is shown and the scan stops
            // before touching the database. An empty entry gives "No item entered! 0", since the
            // appended length is always 0 there.
            if (lcMessage.Length != 0)
            {
                lblErrorMessage.Text = lcMessage;
                return;
            }

            lblErrorMessage.Text = "";
            // This first call shows the recvqty still held in the session row; the later calls
            // after the database write show the updated value.
            updatePageControls();
            txtItemCode.Text = "";
            // the current qty
            ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = 1;

            // add the item to the ap order
            string poQuery = "";

            // open the database
            OleDbConnection thisConnection = new OleDbConnection();
            thisConnection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
            thisConnection.Open();
            try
            {
            // get the already existing data
            poQuery = "select recvqty,id_asndtl from asndtl where !deleted() and id_asnctlg == " + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asnctlg"].ToString() + " and allt(uppe(itemcode)) == allt(uppe(?))";
            OleDbDataAdapter qadapter = new OleDbDataAdapter(poQuery, thisConnection);
            qadapter.SelectCommand.Parameters.AddWithValue("itemcode", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString());
            DataSet itemds = new DataSet();
            qadapter.Fill(itemds, "asndtl");
            DataRowView poRow = null;
            string insertQuery = null;
            double curQty = 0;
            OleDbCommand sCommand;

            // The early return still runs the finally block, so the connection is closed on both
            // paths. An empty or non-numeric stored recvqty makes Double.Parse throw before the
            // update runs.
            if (itemds.Tables["asndtl"].Rows.Count != 0)
            {
                poRow = itemds.Tables["asndtl"].DefaultView[0];
                // A stored recvqty of 4 becomes 5. ldate is set to today; fdate keeps the first day.
                curQty = Double.Parse(poRow.Row["recvqty"].ToString()) + 1;

                // add the item to the items
                insertQuery = "update asndtl set ldate = date(), recvqty = " + curQty.ToString() +
                    " where id_asndtl == " + poRow.Row["id_asndtl"].ToString();

                sCommand = new OleDbCommand(insertQuery, thisConnection);
                sCommand.ExecuteNonQuery();

                ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"] = curQty;
                updatePageControls();

                return;
            }

            // unset the nulls off for the command object.
            OleDbCommand poUnsetSet = new OleDbCommand();
            poUnsetSet.Connection = thisConnection;
            // Both settings are sent as one command on the connection the insert then uses, so
            // they must run first and on this same open connection.
            poUnsetSet.CommandText = "SET NULL OFF\r\nSET DELETED ON";
            poUnsetSet.ExecuteNonQuery();

            string desc1 = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc1"].ToString();
            string desc2 = ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["desc2"].ToString();

            // check for double quotes in the description
            desc1 = desc1.Replace("\"", "in.");
            desc2 = desc2.Replace("\"", "in.");

            // make sure we don't have a null ref number
            if (((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"].ToString().Length == 0)
                ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"] = 0;
            
            // Numeric values and date() are joined into the SQL text, while the five text fields
            // go through ? markers. recvqty here is the 1 set just after the item was shown.
            insertQuery = "INSERT INTO asndtl ( id_asnctlg, id_item, id_xref, xref, itemcode, desc1, desc2, style, recvqty, pkgqty, unitpkg, cost, fdate, ldate ) VALUES (" + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_asnctlg"].ToString() +
                "," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_item"].ToString() +
                "," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["id_xref"].ToString() +
                ",?,?,?,?,?," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["recvqty"].ToString() +
                "," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["pkgqty"].ToString() +
                "," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["unitpkg"].ToString() +
                "," + ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["cost"].ToString() +
                "," + "date()," + "date()" + ")";

            sCommand = new OleDbCommand(insertQuery, thisConnection);
            // OleDb binds ? markers by position, not by name, so these parameters must be added in
            // the order xref, itemcode, desc1, desc2, style to match the column list.
            sCommand.Parameters.AddWithValue("xref", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["xref"].ToString());
            sCommand.Parameters.AddWithValue("itemcode", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["itemcode"].ToString());
            sCommand.Parameters.AddWithValue("desc1", desc1);
            sCommand.Parameters.AddWithValue("desc2", desc2);
            sCommand.Parameters.AddWithValue("style", ((ItemInfo)Session["ItemInfo"]).ItemView[0].Row["style"].ToString());
            sCommand.ExecuteNonQuery();
            }
            finally
            {
            thisConnection.Close();
            }
            // Runs after the finally block, so an exception from the database skips this refresh.
            updatePageControls();
        }

        private void controlShow(bool lVisible)
        {
            lbItemData.Visible = lVisible;
            lblRecQty.Visible = lVisible;
            lblRecQtyValue.Visible = lVisible;
        }

        protected void ButtonFinish_Click1(object sender, System.EventArgs e)
        {
            Response.Redirect("RecvgScan.aspx");
        }
    }
}
