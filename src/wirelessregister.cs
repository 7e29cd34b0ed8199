/*
 * Keeps the items scanned for one sale in an in-memory register table and writes them out as an
 * XML suspend file. AddItem looks up a code and appends a row with quantity 1 and a local id from
 * GetNewId_Added. UpdateItem and RemoveItem take positions in register.Rows, not in RegisterView,
 * which lists the newest id first. GetSubTotal sums Extended over all rows, and Finish writes each
 * row to a .sus file under SuspendDir and then empties the table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;
using System.IO;
using System.Xml;

namespace norvalor
{
	/// <summary>
	/// Summary description for wirelessregister.
	/// </summary>
	public class wirelessregister
	{
		private DataTable register;
		private DataView registerView;

		public DataTable Register
		{
			get
			{
				return register;
			}
		}
		public DataView RegisterView
		{
			get
			{
				return registerView;
			}
		}
		
		public wirelessregister()
		{
			register = new DataTable();
			register.Columns.Add("id_added");
			register.Columns.Add("id_Item");
			register.Columns.Add("ItemCode");
			register.Columns.Add("Desc1");
			register.Columns.Add("Desc2");
			register.Columns.Add("Qty");
			register.Columns.Add("TaxCode");
			register.Columns.Add("Price",System.Type.GetType("System.Decimal"));
			register.Columns.Add("Extended",System.Type.GetType("System.Decimal"));
			register.Columns.Add("Discount",System.Type.GetType("System.Decimal"));
			register.Columns.Add("ExtDisc",System.Type.GetType("System.Decimal"));
			registerView = new DataView(register);
			// id_added is a string column, so the sort compares text: ids "9" and "10" come out
			// with "9" first, because "9" is greater than "1" as text.
			registerView.Sort = "id_added DESC";
		}

		public string AddItem(string itemCode)
		{
			OleDbConnection connection = new OleDbConnection();
			connection.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter aItem = new OleDbDataAdapter("select * from item where id_item in " +
				"( select id_item from itemcode where alltrim( upper( itemcode ) ) == ? )", connection);
			aItem.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
			DataSet ds = new DataSet();
			aItem.Fill(ds, "Item");
			// When no item matches, nothing is added and the returned error carries the
			// HTML-encoded code.
			if(ds.Tables["item"].Rows.Count <1)
			{
				return "ERROR: ItemCode " + System.Web.HttpUtility.HtmlEncode(itemCode) + " does not exist in the system.";
			}
			// The new id is one more than the highest id present, so the first row gets 1.
			int nextId_added = GetNewId_Added();
			DataRowView rowView = ds.Tables["Item"].DefaultView[0];
			DataRow newRow = register.NewRow();
			newRow["Id_Added"] = nextId_added;
			newRow["Id_Item"] = rowView["id_Item"];
			newRow["ItemCode"] = rowView["itemcode"].ToString();
			newRow["Desc1"] = rowView["desc1"].ToString();
			newRow["Desc2"] = rowView["desc2"].ToString();
			newRow["Qty"] = 1;
			newRow["TaxCode"] = rowView["taxcode"];
			// Price and Extended both hold price1 minus disc1; for example, price1 20.00 and disc1
			// 2.50 give 17.50, while Discount and ExtDisc hold 2.50 at quantity 1.
			newRow["Price"] = Convert.ToDecimal(rowView["price1"].ToString()) - Convert.ToDecimal(rowView["disc1"].ToString());
			newRow["Extended"] = Convert.ToDecimal(rowView["price1"].ToString()) - Convert.ToDecimal(rowView["disc1"].ToString());
			newRow["Discount"] = Convert.ToDecimal(rowView["disc1"].ToString());
			newRow["ExtDisc"] = Convert.ToDecimal(rowView["disc1"].ToString());
			register.Rows.Add(newRow);

			return "";
		}

		public bool UpdateItem(int row, decimal quantity)
		{
			// row is a position in Rows. With Discount 2.50, price 17.50 and quantity 3, ExtDisc
			// becomes 7.50 and Extended 52.50; Price stays per unit.
			DataRow registerRow = register.Rows[row];
			decimal extdisc = Convert.ToDecimal(registerRow["Discount"].ToString()) * quantity;
			decimal extended = Convert.ToDecimal(registerRow["price"].ToString()) * quantity;
			registerRow["Qty"] = quantity;
			registerRow["Extended"] = extended;
			registerRow["ExtDisc"] = extdisc;
			return true;
		}

		public bool RemoveItem(int row)
		{
			// A row still in the Added state, as rows from AddItem are, is removed from Rows at
			// once by Delete, so later positions shift down by one.
			register.Rows[row].Delete();
			return true;
		}

		public decimal GetSubTotal()
		{
			decimal returnVal = 0;
			// An empty register gives 0.
			for(int i=0; i<register.Rows.Count; i++)
			{
				DataRow registerRow = register.Rows[i];
				returnVal = returnVal + Convert.ToDecimal(registerRow["Extended"].ToString());
			}
			return returnVal;
		}
		public int GetNewId_Added()
		{
			int highest = 0;
			int current = 0;
			// Id_Added is stored as text, so each value is converted before comparing; removing
			// the highest row lets its id be handed out again.
			for(int i=0; i<register.Rows.Count; i++)
			{
				DataRow registerRow = register.Rows[i];
				current = Convert.ToInt32(registerRow["Id_Added"].ToString());
				if(current > highest)
				{
					highest = current;
				}
			}
			return highest + 1;
		}

		public void Finish(string CustomerName)
		{
			string suspendPath = ConfigurationSettings.AppSettings["SuspendDir"];
			// A name with characters not allowed in a file name is refused before any file is
			// created. A null name passes, and the file is then just ".sus". suspendPath is joined
			// by plain concatenation, so it must end with a separator.
			if(CustomerName != null && CustomerName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				throw new ArgumentException("Customer name contains characters that are not allowed in a file name.", "CustomerName");
			}
			string fileName = suspendPath + CustomerName + ".sus";
			// A null encoding makes the writer use UTF-8; an existing file with the same name is
			// overwritten.
			XmlTextWriter xmlTW = new XmlTextWriter( fileName, null );
			try
			{
			xmlTW.Formatting = Formatting.Indented;
			xmlTW.WriteStartDocument();
			xmlTW.WriteStartElement("suspendtransaction");
			xmlTW.WriteAttributeString("return","true");
			xmlTW.WriteAttributeString("name",CustomerName);
			xmlTW.WriteStartElement("items");
			int id_item = 0;
			string taxcode = "";
			string itemcode = "";
			string desc1 = "";
			string desc2 = "";
			decimal quantity = 0;
			decimal price = 0;
			decimal extended = 0;
			decimal extdisc = 0;
			// Each row becomes one item element, with fixed placeholder attributes beside the
			// row's own values.
			for(int i=0; i<register.Rows.Count; i++)
			{
				DataRow registerRow = register.Rows[i];
				id_item = Convert.ToInt32(registerRow["Id_Item"].ToString());
				taxcode = registerRow["TaxCode"].ToString();
				itemcode = registerRow["ItemCode"].ToString();
				desc1 = registerRow["Desc1"].ToString();
				desc2 = registerRow["Desc2"].ToString();
				quantity = Convert.ToDecimal(registerRow["Qty"].ToString());
				price = Convert.ToDecimal(registerRow["Price"].ToString());
				extended = Convert.ToDecimal(registerRow["Extended"].ToString());
				extdisc = Convert.ToDecimal(registerRow["ExtDisc"].ToString());
				xmlTW.WriteStartElement("item");
				xmlTW.WriteAttributeString("id_item",id_item.ToString());
				xmlTW.WriteAttributeString("id_mail","0");
				xmlTW.WriteAttributeString("id_clerk","WR");
				xmlTW.WriteAttributeString("id_serial","0");
				xmlTW.WriteAttributeString("id_order","0");
				xmlTW.WriteAttributeString("id_course","0");
				xmlTW.WriteAttributeString("taxcode",taxcode);
				xmlTW.WriteAttributeString("foodstamp","false");
				xmlTW.WriteAttributeString("fname","");
				xmlTW.WriteAttributeString("lname","");
				xmlTW.WriteAttributeString("phone","");
				xmlTW.WriteAttributeString("address1","");
				xmlTW.WriteAttributeString("address2","");
				xmlTW.WriteAttributeString("city","");
				xmlTW.WriteAttributeString("state","");
				xmlTW.WriteAttributeString("zip","");
				xmlTW.WriteAttributeString("ntn","");
				xmlTW.WriteAttributeString("ffl","");
				xmlTW.WriteAttributeString("serial","");
				xmlTW.WriteAttributeString("logno","0");
				xmlTW.WriteAttributeString("mailno","");
				xmlTW.WriteAttributeString("udfd2","  /  /    ");
				xmlTW.WriteAttributeString("udfc5","");
				xmlTW.WriteAttributeString("datetrnsfr","  /  /    ");
				xmlTW.WriteAttributeString("traindate","  /  /    ");
				xmlTW.WriteAttributeString("returntime","  /  /       :  :   AM");
				xmlTW.WriteAttributeString("discsw","true");
				xmlTW.WriteAttributeString("ordertype","");
				xmlTW.WriteAttributeString("orderno","");
				xmlTW.WriteAttributeString("itemcode",itemcode);
				xmlTW.WriteAttributeString("desc1",desc1);
				xmlTW.WriteAttributeString("desc2",desc2);
				xmlTW.WriteAttributeString("return","false");
				// decimal.ToString uses the server's current culture, so the decimal separator
				// written here follows that culture.
				xmlTW.WriteAttributeString("quantity",quantity.ToString());
				xmlTW.WriteAttributeString("price",price.ToString());
				xmlTW.WriteAttributeString("netsale",extended.ToString());
				xmlTW.WriteAttributeString("extdisc",extdisc.ToString());
				xmlTW.WriteEndElement();
			}
			xmlTW.WriteEndElement();
			xmlTW.WriteEndElement();
			xmlTW.Flush();
			}
			finally
			{
			// The file is closed even if writing throws; in that case, the exception skips the
			// Clear below, so the register keeps its rows.
			xmlTW.Close();
			}
			register.Clear();
		}

		/// <summary>
		/// Returns true when at least one itemcode row matches the trimmed, upper-cased code.
		/// </summary>
		public bool IsItemInItemCode(string itemCode)
		{
			bool t = true;
			
			OleDbConnection con = new OleDbConnection();
			con.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter addCheck = new OleDbDataAdapter("select * from itemcode where alltrim( upper( itemcode ) ) == ?", con);
			addCheck.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
			DataSet ds = new DataSet();
			addCheck.Fill(ds, "CountDetail");
			if(ds.Tables["countDetail"].Rows.Count < 1)
			{
				t = false;
			}
			return t;
		}

		public void clearRegister()
		{
			register.Clear();
		}
	}
}
