/*
 * Reads menu entries from the wrlessmenu table. getMenuList appends every LINK-type row, ordered
 * by name, to the wrlessMenu table without clearing it first, so calling it twice without
 * clearWrlessMenu doubles the rows. getRedirectUrl maps a row position in that table to its
 * trimmed value, so the position must come from the current load. getMainMessage reads the single
 * MAINMESSAGE row, and getMainPage returns the MainPage app setting.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace norvalor
{
	/// <summary>
	/// Summary description for MainMenu.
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
			OleDbConnection connection = new OleDbConnection();
			connection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter aMenu = new OleDbDataAdapter("select * from wrlessmenu where alltrim( upper( name ) )  == 'MAINMESSAGE'", connection);
			DataSet ds = new DataSet();
			aMenu.Fill(ds, "WrlessMenu");
			// Zero rows or duplicate MAINMESSAGE rows both give an empty message.
			if(ds.Tables["wrlessMenu"].Rows.Count != 1)
			{
				return "";
			}
			DataRowView rowView = ds.Tables["wrlessMenu"].DefaultView[0];
			return rowView["value"].ToString();
		}
		public string getMenuList()
		{
			OleDbConnection connection = new OleDbConnection();
			connection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter aMenu = new OleDbDataAdapter("select * from wrlessmenu where alltrim( upper( type ) ) == 'LINK' order by name", connection);
			DataSet ds = new DataSet();
			aMenu.Fill(ds, "WrlessMenu");
			if(ds.Tables["wrlessMenu"].Rows.Count < 1)
			{
				// With no link rows, the table is left as it was and this text is returned; an
				// empty return means rows were added.
				return "No Applications Found";
			}
			for(int i=0; i<ds.Tables["wrlessMenu"].Rows.Count; i++)
			{
				DataRowView rowView = ds.Tables["WrlessMenu"].DefaultView[i];
				DataRow newRow = wrlessMenu.NewRow();
				newRow["id_wrless"] = rowView["id_wrless"];
				newRow["name"] = rowView["name"];
				newRow["type"] = rowView["type"];
				newRow["value"] = rowView["value"];
				newRow["added"] = rowView["added"];
				wrlessMenu.Rows.Add(newRow);
			}
			return "";
		}

		public string getRedirectUrl(int menuRow)
		{
			// menuRow is a position in Rows in load order, which is name order; a position out of
			// range throws IndexOutOfRangeException.
			DataRow row = wrlessMenu.Rows[menuRow];
			return row["value"].ToString().Trim();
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
