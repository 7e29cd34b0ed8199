namespace norvalor {
using System;
using System.Web;
using System.Data.OleDb;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///	Summary description for ItemCount.
/// </summary>
public class ItemCount : System.Web.UI.Page
{
	protected System.Web.UI.WebControls.Label lblScan;
	protected System.Web.UI.WebControls.TextBox txtItemCode;
	protected System.Web.UI.WebControls.DataList dlItem;
	protected System.Web.UI.WebControls.Label lblErrorMessage;
	protected System.Web.UI.WebControls.Button btnQuit;
	protected System.Web.UI.WebControls.Button btnAdd;

	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
        SetFocus(txtItemCode);
		// for enter key

        this.Page.RegisterHiddenField(postEventSourceID, "btnAdd");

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
		
	/// <summary>
	///		Required method for Designer support - do not modify
	///		the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
        this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
        this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
        this.dlItem.SelectedIndexChanged += new System.EventHandler(this.dlItem_SelectedIndexChanged);
        this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion


	/// <summary>
	/// An empty code is rejected before AddItem; whatever message AddItem returns is shown, and the
	/// box is cleared either way so the next scan starts empty.
	/// </summary>
	private void btnAdd_Click(object sender, System.EventArgs e)
	{
        string strMessage = "";

        // Run the Add function to add an item to the count

        if (txtItemCode.Text.Length != 0)
        {
            strMessage = ((PhysicalCount)Session["physCnt"]).AddItem(txtItemCode.Text);
            // Print out the message returned from the add function

            updatePageControls();
        }
        else // User entered nothing
            strMessage = "No item entered";

        if (strMessage.Length != 0)
            lblErrorMessage.Text = strMessage;
        else
            lblErrorMessage.Text = "";

        txtItemCode.Text = "";
	}

    /// <summary>
    /// Rebinds from the session view after each add, so the list shows the counted lines held by
    /// PhysicalCount.
    /// </summary>
    private void updatePageControls()
    {
        dlItem.DataSource = ((PhysicalCount)Session["physCnt"]).CountDetailView;
        dlItem.DataBind();
    }

    private void SetFocus(Control ctrl)
	{
		string focus;
		focus = "<SCRIPT language=\"javascript\">document.getElementById('" + ctrl.ID + "').focus() </SCRIPT>";
		RegisterStartupScript("focus", focus);
	}

	private void dlItem_SelectedIndexChanged(object sender, System.EventArgs e)
	{
	}


	// Update the quantities
	public void dlItem_Button_Clicked(Object sender, System.Web.UI.WebControls.DataListCommandEventArgs e)
	{
		// The row index finds the quantity box and the item code label in the same DataList row.
		int i = e.Item.ItemIndex;
        double dQty = 0;
		
		lblErrorMessage.Text = "";

        TextBox txtUpdatedQty = (TextBox)dlItem.Items[i].FindControl("txtCount");


        // Convert to a number
        try
        {
            // A value that is not a number leaves the stored count unchanged and only shows an
            // error.
            dQty = Convert.ToDouble(txtUpdatedQty.Text);
        }
        catch (FormatException)
        {
            lblErrorMessage.Text = "Error: The item quantity entered was not a valid number.";
            return;
        }

        string itemCode = ((Label)dlItem.Items[i].FindControl("lblItemCode")).Text;

        // post data to the database of specified detail item with specified qty
        ((PhysicalCount)Session["physCnt"]).updateCountDetailDbf(dQty, itemCode);

	}

	/// <summary>
	/// The count detail rows are dropped before leaving so the next group starts with an empty
	/// list.
	/// </summary>
	private void btnQuit_Click(object sender, System.EventArgs e)
	{
        ((PhysicalCount)Session["physCnt"]).CountDetail.Clear();
        // Send the client to the choose group page
        Response.Redirect("ChooseGroup.aspx");

	}

}

}
