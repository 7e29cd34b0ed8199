/*
 * A scan-style physical-count page that uses the PhysicalCount object in session under "physCnt".
 * Each successful item lookup immediately commits a quantity of 1 by calling btnCommit_Click with
 * txtCount set to "1". If the user types a count and presses Enter before scanning again,
 * btnAdd_Click1 forwards to btnCommit_Click and records that count. lblQuantity reports what the
 * last action added.
 */
namespace norvalor 
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    
    /// <summary>
    ///		Summary description for ItemScan.
    /// </summary>
    public class ItemScan : System.Web.UI.Page
    {
	    protected System.Web.UI.WebControls.Label lblScan;
	    protected System.Web.UI.WebControls.TextBox txtItemCode;
	    protected System.Web.UI.WebControls.TextBox txtCount;
	    protected System.Web.UI.WebControls.Label lblErrorMessage;
	    protected System.Web.UI.WebControls.Button btnQuit;
	    protected System.Web.UI.WebControls.Button btnAdd;
	    protected System.Web.UI.WebControls.Button btnCommit;
	    protected System.Web.UI.WebControls.Label lbItemData;
	    protected System.Web.UI.WebControls.Label lblQuantity;

	    private void Page_Load(object sender, System.EventArgs e)
	    {
	        this.Page.SetFocus(txtItemCode.ClientID);

	        //set up hidden field to postback on Enter key
	        ClientScript.RegisterHiddenField(postEventSourceID, "btnAdd");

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
	    ///		Required method for Designer support - do not modify
	    ///		the contents of this method with the code editor.
	    /// </summary>
	    private void InitializeComponent()
	    {    
	        this.Load += new System.EventHandler(this.Page_Load);
	    }

	    /// <summary>
	    /// The Enter key arrives here through the hidden field. After an automatic commit the count
	    /// box is empty, so the next Enter scans a new item. A typed count instead goes to
	    /// btnCommit_Click.
	    /// </summary>
	    protected void btnAdd_Click1(object sender, System.EventArgs e)
	    {
		    if (txtCount.Text.Length >0)
		    {
			    btnCommit_Click( sender, e );  //was enter pressed twice ?
			    return;
		    }
		    // Controls stay hidden until the lookup below succeeds.
		    controlShow( false );

		    string pcError = "";

	        ((PhysicalCount)Session["physCnt"]).clearCountDetail();
            
		    // The count detail was cleared above, so row 0 after a successful FindItem is the
		    // scanned item.
		    if (txtItemCode.Text.Length != 0)
	        {
                // find item record from ITEM or ITEMALT
                pcError = ((PhysicalCount)Session["physCnt"]).FindItem(txtItemCode.Text);
	        }
	        else
	        {
		        //no item entered     
		        pcError = "No item entered";
		        txtItemCode.Text = "";
		        controlShow( false );
	        }

	        // On a failed lookup both the error and the quantity report are shown, with the old
	        // quantity text cleared.
	        if (pcError.Length != 0)
	        {
		        lblErrorMessage.Text = pcError;
		        lblQuantity.Text = "";
	        }
	        else
	        {
		        // Fills the item label and shows the count controls, which btnCommit_Click below
		        // relies on by reading row 0.
		        updatePageControls( );
		
		        //display qty and commit
		
		        txtCount.Text = "1";
		        // Commits the count of 1. The commit ends with its own "Added 1 More" text, which
		        // the next line replaces.
		        btnCommit_Click( sender, e );
		        // The final label after a scan is therefore "Added 1".
		        lblQuantity.Text = "Added 1";

	        }
	        // on any path
	        txtItemCode.Text = "";
    }


        private void updatePageControls( )
        {
	        // Reads row 0 of CountDetailView, so it must follow a successful FindItem.
	        lbItemData.Text = "ItemCode: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["itemcode"].ToString()+"<br>" +
			                          ((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["desc1"].ToString()+" "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["desc2"].ToString()+
			                          "<br>Style: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["style"].ToString()+
			                          "<br>Class: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["class"].ToString()+
			                          "<br>Price: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["price1"].ToString();

            // The quantity-on-hand line appears only when the PhysicalCount flag is set.
            if( ((PhysicalCount)Session["physCnt"]).lPhyiscalCountShowQoH )// Show QoH on PhysicalCount Screens
	            lbItemData.Text = lbItemData.Text+"<br>Qoh: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["qoh"].ToString();

	        lbItemData.Text = lbItemData.Text+"<br>Count: "+((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["qohCount"].ToString();

	        // Empties the count box so that the next Enter without a typed count performs a scan.
	        txtCount.Text = "";
	        controlShow( true );
	        this.Page.SetFocus(txtCount.ClientID);
        }

        protected void btnCommit_Click(object sender, System.EventArgs e)
        {
	        // Counts longer than four characters are refused before parsing. "9999" passes,
	        // "10000" does not.
	        if (txtCount.Text.Length > 4)
	        {
		        txtCount.Text = "";
		        lblErrorMessage.Text = "Invalid Quantity";
		        return;
	        }
	
	        lblErrorMessage.Text = "";
	
	        //quantity	
	        double dcQty;

	        //validate count
	        try
	        {
		        //count must be numeric
		        dcQty = Convert.ToDouble(txtCount.Text);
	        }
	        catch (FormatException)
	        {
		        lblErrorMessage.Text = "Error: The item quantity entered was not a valid number.";
		        this.Page.SetFocus(txtCount.ClientID);
		        return;
	        }
	
	        string pcItemCode;
	        // The item code comes from the displayed row before updateCountDetailDbf. The FindItem
	        // that follows reloads that item so the Count line is current.
	        pcItemCode = ((PhysicalCount)Session["physCnt"]).CountDetailView[0].Row["itemcode"].ToString();

            ((PhysicalCount)Session["physCnt"]).updateCountDetailDbf(dcQty, pcItemCode);

	        ((PhysicalCount)Session["physCnt"]).FindItem(pcItemCode);

	        updatePageControls( );

	        // Example: a typed count of 5 shows "Added 5 More". For the automatic scan commit,
	        // btnAdd_Click1 overwrites this text.
	        lblQuantity.Text = "Added "+ dcQty +" More";

	        this.Page.SetFocus(txtItemCode.ClientID);
        }



        protected void btnQuit_Click1(object sender, System.EventArgs e)
        {
	        ((PhysicalCount)Session["physCnt"]).CountDetail.Clear();
	        // Clears the count detail rows before returning to the scan group selection page.
	        Response.Redirect("ChooseGroupScan.aspx");
        }

        /// <summary>
        /// true shows the item data and enables count entry and commit. false hides and disables
        /// them.
        /// </summary>
        private void controlShow( bool vis)
        {
	        lbItemData.Visible = vis;
	        txtCount.Enabled = vis;
	        btnCommit.Enabled = vis;
        }


        protected void txtItemCode_TextChanged(object sender, System.EventArgs e)
        {
        }

        protected void txtCount_TextChanged(object sender, System.EventArgs e)
        {
        }
    }
}
