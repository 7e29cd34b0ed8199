/*
 * Drives a sales-entry screen over a wirelessregister object kept in session under "register".
 * Each add, remove or quantity change calls that object and then updatePageControls, which
 * rebuilds an HTML table of its Register rows, the subtotal and the quantity controls. The grid is
 * built from LiteralControls on each call rather than kept across postbacks, so every handler that
 * changes rows redraws it. The Finish button doubles as Cancel: with rows it moves on to
 * CustomerName.aspx, with none it returns to the main menu page held in session.
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;


    public class EnterItems : System.Web.UI.Page
    {
        protected System.Web.UI.WebControls.TextBox txtAddItem;
        protected System.Web.UI.WebControls.Label lblReturnMessage;
        protected System.Web.UI.WebControls.Label lblSubTotal;
        protected System.Web.UI.WebControls.Button btnFinish;
        protected System.Web.UI.WebControls.Label lblGrid;
        protected System.Web.UI.WebControls.Label lblQty;
        protected System.Web.UI.WebControls.TextBox txtQty;
        protected System.Web.UI.WebControls.Button btnUpdate;
        protected System.Web.UI.WebControls.Button btnAddItem;

        private void Page_Load(object sender, System.EventArgs e)
        {
            txtAddItem.Focus();
            if (!IsPostBack)
            {
                // A first request with no query string clears the register and returns before
                // drawing, so the page opens empty; any query string keeps the rows and draws
                // them.
                if (Request.QueryString.Count == 0)
                {
                    ((wirelessregister)Session["register"]).clearRegister();
                    return;
                }
                updatePageControls();
            }   
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        /// Runs during OnInit, before Load, and reads Session["register"] at once, so the register
        /// object must already be in session or the Register access throws NullReferenceException.
        /// The button label set here is set again by updatePageControls whenever that runs.
        /// </summary>
        private void InitializeComponent()
        {   
            this.txtAddItem.TextChanged += new System.EventHandler(this.txtAddItem_TextChanged);
            this.Load += new System.EventHandler(this.Page_Load);
            if (((wirelessregister)Session["register"]).Register.Rows.Count > 0)
                btnFinish.Text = "Finish";
            else
                btnFinish.Text = "Cancel";
        }

        protected void btnAddItem_Click1(object sender, System.EventArgs e)
        {
            string cMessage = "";
            if (this.txtAddItem.Text.Length != 0)
            {
                // AddItem returns a message string; an empty one is treated as success and leaves
                // the message label blank. The quantity box is reset to 1 after each add.
                cMessage = ((wirelessregister)Session["register"]).AddItem(this.txtAddItem.Text);
                txtQty.Text = "1";
                updatePageControls();
            }
            else
                cMessage = "No item entered";

            if (cMessage.Length != 0)
                lblReturnMessage.Text = cMessage;
            else
                lblReturnMessage.Text = "";
            // The entry box is cleared on every path so the next scan starts empty.
            txtAddItem.Text = "";
        }

        private void Items_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void dlItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        protected void UpdateButton_Click1(object sender, System.EventArgs ee)
        {

        }

        protected void RemoveButton_Click1(object sender, System.EventArgs ee)
        {
            // The sender's ID must be the numeric row index; an ID that is not an integer makes
            // Int32.Parse throw FormatException.
            int idx = Int32.Parse(((Button)sender).ID);
            ((wirelessregister)Session["register"]).RemoveItem(idx);
            updatePageControls();
        }
 
        private void updatePageControls()
        {
            if (((wirelessregister)Session["register"]).Register.Rows.Count > 0)
            {
                btnFinish.Text = "Finish";
                // {0:c} formats the subtotal as currency for the current culture, e.g. 12.5 shows
                // as $12.50 under en-US.
                lblSubTotal.Text = String.Format("Order - SubTotal: {0:c}", ((wirelessregister)Session["register"]).GetSubTotal());
                lblGrid.Controls.Add(new LiteralControl("<table border='2'><tr><td>Desc</td><td>Qty</td><td>Price</td><td>Net Sale</td><td></td></tr>"));
                for (int i = 0; i < ((wirelessregister)Session["register"]).Register.Rows.Count; i++)
                {
                    DataRow row = ((wirelessregister)Session["register"]).Register.Rows[i];
                    // Each row shows "Desc1, Desc2", the quantity, the price in parentheses and
                    // the Extended value, e.g. a row with Price 3.50 shows (3.50).
                    lblGrid.Controls.Add(new LiteralControl("<tr><td>" + row["Desc1"].ToString() + ", " + row["Desc2"].ToString() + "</td><td>" + row["Qty"].ToString() + "</td><td>(" + row["Price"].ToString() + ")</td><td>" + row["Extended"].ToString() + "</td><td>"));
                    // The Update link carries the zero-based row position, so the first row links
                    // to UpdateRow.aspx?row=0.
                    lblGrid.Controls.Add(new LiteralControl("<a href='UpdateRow.aspx?row=" + i.ToString() + "'>Update</a></td></tr>"));
                }
                lblGrid.Controls.Add(new LiteralControl("</table>"));
                lblQty.Visible = true;
                txtQty.Visible = true;
                btnUpdate.Visible = true;
            }
            else
            {
                btnFinish.Text = "Cancel";
                lblSubTotal.Text = "";
                // Clearing Text empties the grid area; no table markup is added when the register
                // has no rows.
                lblGrid.Text = "";
                lblQty.Visible = false;
                txtQty.Visible = false;
                btnUpdate.Visible = false;

            }
        }

        protected void btnFinish_Click1(object sender, System.EventArgs e)
        {
            // The choice is made from the row count at click time, not from the button's label.
            if (((wirelessregister)Session["register"]).Register.Rows.Count > 0)
                Response.Redirect("CustomerName.aspx");
            else
                Response.Redirect("../" + ((MainMenu)Session["mainMenu"]).getMainPage());
        }
        private void txtAddItem_TextChanged(object sender, System.EventArgs e)
        {

        }

        protected void btnUpdate_Click1(object sender, System.EventArgs e)
        {
            // Changes only the last row added. A non-numeric quantity is refused. With no rows the
            // index would be -1, but the button is hidden then.
            decimal newQty;
            if (!decimal.TryParse(txtQty.Text, out newQty))
            {
                lblReturnMessage.Text = "Error: Quantity must be a number.";
                // The grid is redrawn even on bad input, since its literal controls do not survive
                // the postback and the table would otherwise vanish.
                updatePageControls();
                return;
            }
            lblReturnMessage.Text = "";
            int row = ((wirelessregister)Session["register"]).Register.Rows.Count - 1;
            ((wirelessregister)Session["register"]).UpdateItem(row, newQty);
            updatePageControls();
        }

    }
}
