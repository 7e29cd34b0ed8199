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
	/// Summary description for SrlVerify.
	/// </summary>
	public class SrlVerify : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataList dlItem;
		protected System.Web.UI.WebControls.Button btnQuit;
		protected System.Web.UI.WebControls.Label lblMessage;
		protected System.Web.UI.WebControls.Label lblScan;
		protected System.Web.UI.WebControls.TextBox txtLogNo;
		protected System.Web.UI.WebControls.Button btnVerify;
		private void Page_Load(object sender, System.EventArgs e)
		{
			txtLogNo.Focus();
			lblScan.Text = "Enter the log number";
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
			this.dlItem.SelectedIndexChanged += new System.EventHandler(this.dlItem_SelectedIndexChanged);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		protected void btnVerify_Click1(object sender, System.EventArgs e)
		{
			string message = "";
			if(txtLogNo.Text.Length > 0)
			{
				// Text that is not a whole number, such as letters or a value beyond Int32 range,
				// is refused.
				int logNo;
				if(int.TryParse(txtLogNo.Text, out logNo))
					message = ((SerialVerify)Session["srlVerify"]).AddSerial(logNo);
				else
				{
					((SerialVerify)Session["srlVerify"]).SerialV.Clear();
					message = "ERROR: Log Number must be a whole number.";
				}
			}
			else
			{
				((SerialVerify)Session["srlVerify"]).SerialV.Clear();
				message = "No log number entered";
			}
			// The list is rebound only after a Verify click, never on Page_Load, so it shows the
			// current SerialVView after each attempt.
			updatePageControls();
			if(message.Length!=0)
			{
				lblMessage.Text = message;
			}
			else
			{
				lblMessage.Text = "";
			}
			txtLogNo.Text = "";
		}

		private void updatePageControls()
		{
			dlItem.DataSource = ((SerialVerify)Session["srlVerify"]).SerialVView;
			dlItem.DataBind();
		}

		private void dlItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		protected void btnQuit_Click1(object sender, System.EventArgs e)
		{
			((SerialVerify)Session["srlVerify"]).Serial.Clear();
			// Quitting clears Serial, not SerialV.
			Response.Redirect("ChooseSerialGroup.aspx");
		}
	}
}
