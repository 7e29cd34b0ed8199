/*
 * Sets up per-session state: when a session starts, one instance of each page's working object is
 * created and stored in Session under fixed keys, together with two integer counters starting at
 * zero. Pages read these objects back by key and cast them, so a key renamed here must be renamed
 * everywhere it is read.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;

namespace norvalor
{
	/// <summary>
	/// Summary description for Global.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{
		public Global()
		{
			InitializeComponent();
		}	
		
		protected void Application_Start(Object sender, EventArgs e)
		{
	
		}
 
		protected void Session_Start(Object sender, EventArgs e)
		{	
			// Each new session gets its own instances, so the objects are not shared between
			// users.
			MainMenu mainMenu = new MainMenu();
			Session["mainMenu"] = mainMenu;
			WLogin login = new WLogin();
			Session["login"] = login;
			wirelessregister reg = new wirelessregister();
			Session["register"] = reg;
			PhysicalCount physCnt = new PhysicalCount();
			Session["physCnt"] = physCnt;
			ItemCheck itmChk = new ItemCheck();
			Session["itmChk"] = itmChk;
			SerialVerify srlVerify = new SerialVerify();
			Session["srlVerify"] = srlVerify;
			ItemInfo itmInfo = new ItemInfo();
			Session["ItemInfo"] = itmInfo;
			Receiving recv = new Receiving();
			Session["Receiving"] = recv;
			// counter and recvQty are stored boxed, so readers must cast them back to int and
			// store them again after changing them; changing these locals later would not alter
			// the session values.
			int counter = 0;
			int recvQty = 0;
			Session["counter"] = counter;
			Session["recvQty"] = recvQty;

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			
		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
			
		#region Web Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
