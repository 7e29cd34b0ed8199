using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace norvalor
{
	/// <summary>
	/// Summary description for ChooseGroupEnter.
	/// </summary>
	public class ChooseGroupEnter : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.PlaceHolder ButtonPlaceHolder;
		protected System.Web.UI.WebControls.Label lblMessage;
		/// <summary>
		/// The group buttons are recreated on every load so their Click events fire on postback;
		/// the groups are also refetched from a cleared list each time.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			((PhysicalCount)Session["physCnt"]).clearCountGroups();
			lblMessage.Text = ((PhysicalCount)Session["physCnt"]).getCountGroups();

			Button b = null;
			for(int i=0; i<((PhysicalCount)Session["physCnt"]).CountGroupView.Count; i++)
			{
				b = new Button();
				b.Text = ((PhysicalCount)Session["physCnt"]).CountGroupView[i].Row["name"].ToString().Trim();
				ButtonPlaceHolder.Controls.Add(b);
				ButtonPlaceHolder.Controls.Add(new LiteralControl("<br>"));
				// The ID is the index into CountGroupView and is passed straight to assignIdCount,
				// so the view order must be the same when the button is clicked.
				b.ID = i.ToString();
				b.Click += new EventHandler(this.Names_Button_Clicked);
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected void Names_Button_Clicked(object sender, System.EventArgs e)
		{
			int index = int.Parse(((Button)sender).ID);
			((PhysicalCount)Session["physCnt"]).assignIdCount(index);
			Response.Redirect("ItemEnter.aspx");
		}

		protected void ButtonHome_Click1(object sender, System.EventArgs e)
		{
			Response.Redirect("../" + ((MainMenu)Session["mainMenu"]).getMainPage());
		}
	}
}
