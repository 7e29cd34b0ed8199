namespace norvalor {
using System;
using System.Data.OleDb;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

/// <summary>
///	Summary description for ChooseGroup.
/// </summary>
public class ChooseGroup : System.Web.UI.Page
{
	protected System.Web.UI.WebControls.Panel ButtonPlaceHolder;
	protected System.Web.UI.WebControls.Panel Panel1;
	protected System.Web.UI.WebControls.Label lblMessage;

	/// <summary>
	/// Buttons are built on every load, postbacks included, so that on the postback of a click
	/// they exist again and their click handler fires.
	/// </summary>
	private void Page_Load(object sender, System.EventArgs e)
	{
		// Put user code to initialize the page here
            {
                ((PhysicalCount) Session["physCnt"]).clearCountGroups();

			    lblMessage.Text = ((PhysicalCount) Session["physCnt"]).getCountGroups();

			    Button button = null;
			
			    // Add buttons to the page for every count group
			    for(int i=0; i<((PhysicalCount) Session["physCnt"]).CountGroupView.Count; i++)
			    {
				    button = new Button();

				    button.Text = ((PhysicalCount) Session["physCnt"]).CountGroupView[i].Row["name"].ToString().Trim();

				    button.Click += new System.EventHandler(Names_Button_Clicked);
				    ButtonPlaceHolder.Controls.Add(button);
				    button.ID = i.ToString();

			    }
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
		
	/// <summary>
	///		Required method for Designer support - do not modify
	///		the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{    
		this.Load += new System.EventHandler(this.Page_Load);
	}
	#endregion

	// Handle any button clicks
	public void Names_Button_Clicked(Object sender, System.EventArgs e)
	{
        // The button ID is the row index assigned at creation, so it indexes CountGroupView
        // directly.
        int iIndex = int.Parse(((Button) sender).ID);

        ((PhysicalCount)Session["physCnt"]).assignIdCount(iIndex);

        // Take the user to the next page
        Response.Redirect("ItemCount.aspx");
	}
}

}
