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

namespace norvalor
{
    /// <summary>
    /// Description of Rcvg.
    /// </summary>
    public class Rcvg : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.Label Msg;
        protected System.Web.UI.WebControls.ListBox ListBox;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button ButtonHome;
        protected System.Web.UI.WebControls.Button Button2;


        /// <summary>
        /// This method populates the vendor list box
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // The list is filled only on first load so that the posted selection survives. The
            // selection state below is reset on every request.
            if (!IsPostBack)
            {
                PopulateVendorTable();
            }
            ((Receiving)Session["Receiving"]).pcPOSelected = "";
            ((Receiving)Session["Receiving"]).nScan = 0;
        }
        private void PopulateVendorTable()
        {
            OleDbConnection oleDbConnection = new OleDbConnection();
            /// data access via ole db persider
            oleDbConnection.ConnectionString = System.Configuration.ConfigurationSettings.AppSettings["DataPath"];
            // Every order row is listed, and each ListBox entry is matched to an AsnCtlgTemp row
            // by position.
            OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter("select vendor, id_asnctlg, pono from asnctlg", oleDbConnection);
            DataSet vendorDataSet = new DataSet();
            // fill the data table which will hold data when population dropdown list or in this case Items for ListBox
            oleDbDataAdapter.Fill(vendorDataSet, "vendor");
            // With no orders, the ListBox and the session temp table keep whatever they held
            // before.
            if (vendorDataSet.Tables["vendor"].Rows.Count == 0)
            {
                return;
            }

            DataRowView rowVendor = vendorDataSet.Tables["vendor"].DefaultView[0];
            DataRow toInsertRow = null;

            // add items into list box. code collects these to display and build list box.
            ListBox.Items.Clear();
            ((Receiving)Session["Receiving"]).clearAsnCtlgTemp();
            for (int i = 0; i < vendorDataSet.Tables["vendor"].Rows.Count; i++)
            {
                toInsertRow = ((Receiving)Session["Receiving"]).AsnCtlgTemp.NewRow();
                rowVendor = vendorDataSet.Tables["vendor"].DefaultView[i];
                toInsertRow["vendor"] = rowVendor.Row["vendor"].ToString();
                toInsertRow["id_asnctlg"] = rowVendor.Row["id_asnctlg"].ToString();
                ((Receiving)Session["Receiving"]).AsnCtlgTemp.Rows.Add(toInsertRow);

                /// combine vendor and po to display with vendor/po search
                ListBox.Items.Add(new ListItem(rowVendor.Row["vendor"].ToString() + "  PO#: " + rowVendor.Row["pono"].ToString()));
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected void Button2_Click1(object sender, EventArgs e)
        {
            ((Receiving)Session["Receiving"]).pcPOSelected = "";

            //// clear all data tables and get more info on vendor.
            ((Receiving)Session["Receiving"]).clearTables();
            Response.Redirect("FilterVendor.aspx");
        }

        protected void Button1_Click1(object sender, EventArgs e)
        {
            // nIndex indexes AsnCtlgTempView, which relies on that view keeping the insertion
            // order used to fill the list.
            int nIndex = ListBox.SelectedIndex;
            if (nIndex == -1)
            {
                Msg.Text = "Error: No entry selected. ";
                return;
            }
            ((Receiving)Session["Receiving"]).pcPOSelected = ListBox.SelectedValue;
            DataRow toInsertRow = ((Receiving)Session["Receiving"]).AsnCtlg.NewRow();
            toInsertRow["vendor"] = ((Receiving)Session["Receiving"]).AsnCtlgTempView[nIndex].Row["vendor"];
            ((Receiving)Session["Receiving"]).pcVendor = ((Receiving)Session["Receiving"]).AsnCtlgTempView[nIndex].Row["vendor"].ToString();
            ((ItemInfo)Session["ItemInfo"]).iAsnctlgid = int.Parse(((Receiving)Session["Receiving"]).AsnCtlgTempView[nIndex].Row["id_asnctlg"].ToString());

            toInsertRow["id_asnctlg"] = ((ItemInfo)Session["ItemInfo"]).iAsnctlgid;

            // clears all temp data before searching for Items to receive.
            ((Receiving)Session["Receiving"]).clearTables();
            ((Receiving)Session["Receiving"]).AsnCtlg.Rows.Add(toInsertRow);
            Response.Redirect("RecItemEnter.aspx");
        }
        protected void ButtonHome_Click1(object sender, EventArgs e)
        {
            Response.Redirect("../" + ((MainMenu)Session["mainMenu"]).getMainPage());
        }
    }
}
