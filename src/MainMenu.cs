using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace norvalor
{
	/// <summary>
	/// Summary description for ListMenu.
	/// </summary>
	public class MainMenu
	{
		private DataTable wrlessMenu;
		private DataView wrlessMenuView;


		public DataTable WrlessMenu
		{
			get
			{
				return wrlessMenu;
			}
		}
		public DataView WrlessMenuView
		{
			get
			{
				return wrlessMenuView;
			}
		}

		internal string cUserName = "";

		public MainMenu()
		{
			wrlessMenu = new DataTable();
			wrlessMenu.Columns.Add("id_wrless");
			wrlessMenu.Columns.Add("name");
			wrlessMenu.Columns.Add("type");
			wrlessMenu.Columns.Add("value");
			wrlessMenu.Columns.Add("added");
			wrlessMenuView = new DataView(wrlessMenu);
		}

		public string getMainMessage()
		{
			OleDbConnection conParameter0 = new OleDbConnection();
			conParameter0.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter verify = new OleDbDataAdapter("select * from wrlessmenu where alltrim( upper( name ) )  == 'MAINMESSAGE'", conParameter0);
			DataSet ds = new DataSet();
			verify.Fill(ds, "WrlessMenu");
			// Anything but exactly one MAINMESSAGE row, none or duplicates, yields an empty
			// message.
			if(ds.Tables["wrlessMenu"].Rows.Count != 1)
			{
				return "";
			}
			DataRowView rowView = ds.Tables["wrlessMenu"].DefaultView[0];
			return rowView["value"].ToString();
		}
		public string getMenuList()
		{
			OleDbConnection conParameter0 = new OleDbConnection();
			conParameter0.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter verify = new OleDbDataAdapter("select * from wrlessmenu where alltrim( upper( type ) ) == 'LINK' order by name", conParameter0);
			DataSet ds = new DataSet();
			verify.Fill(ds, "WrlessMenu");
			// When nothing matches, the message is returned and the menu table is left as it was.
			if(ds.Tables["wrlessMenu"].Rows.Count < 1)
			{
				return "No Applications Found";
			}
			// Rows are appended, not replaced, so callers clear the menu first to avoid duplicate
			// entries.
			for(int i=0; i<ds.Tables["wrlessMenu"].Rows.Count; i++)
			{
				DataRowView rowView = ds.Tables["WrlessMenu"].DefaultView[i];
				DataRow myFilter = wrlessMenu.NewRow();
				myFilter["id_wrless"] = rowView["id_wrless"];
				myFilter["name"] = rowView["name"];
				myFilter["type"] = rowView["type"];
				myFilter["value"] = rowView["value"];
				myFilter["added"] = rowView["added"];
				wrlessMenu.Rows.Add(myFilter);
			}
			return "";
		}

		/// <summary>
		/// menuRow indexes the menu table in load order, sorted by name.
		/// </summary>
		public string getRedirectUrl(int menuRow)
		{
			DataRow myFilter = wrlessMenu.Rows[menuRow];
			return myFilter["value"].ToString().Trim();
		}
		public void clearWrlessMenu()
		{
			wrlessMenu.Clear();
		}
		public string getMainPage()
		{
			return ConfigurationSettings.AppSettings["MainPage"];
		}
	}
}
