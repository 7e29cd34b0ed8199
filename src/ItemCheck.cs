using System;
using System.Data;
using System.Data.OleDb;
using System.Configuration;

namespace norvalor
{
	/// <summary>
	/// Summary description for PriceVerifier.
	/// </summary>
	public class ItemCheck
	{
		private DataTable itemChkFields;
		public DataTable ItemChkFields
		{
			get
			{
				return itemChkFields;
			}
		}

		private DataView itemChkFieldsView;
		public DataView ItemChkFieldsView
		{
			get
			{
				return itemChkFieldsView;
			}
		}
		private DataTable item;
		public DataTable Item
		{
			get
			{
				return item;
			}
		}
		private DataView itemView;
		public DataView ItemView
		{
			get
			{
				return itemView;
			}
		}
		private DataTable itemCode;
		public DataTable ItemCode
		{
			get
			{
				return itemCode;
			}
		}
		private DataView itemCodeView;
		public DataView ItemCodeView
		{
			get
			{
				return itemCodeView;
			}
		}

		internal string cLabelType = "";
		internal string cItemChkFields = "";

		/// <summary>
		/// The item table mirrors the select list in CheckItem; a column added to one must be added
		/// to the other.
		/// </summary>
		public ItemCheck()
		{
			item = new DataTable();
			item.Columns.Add("id_item");
			item.Columns.Add("itemcode");
			item.Columns.Add("desc1");
			item.Columns.Add("desc2");
			item.Columns.Add("price1",System.Type.GetType("System.Decimal"));
			item.Columns.Add("qoh",System.Type.GetType("System.Decimal"));
			item.Columns.Add("onordqty",System.Type.GetType("System.Decimal"));
			item.Columns.Add("commitqty",System.Type.GetType("System.Decimal"));
			item.Columns.Add("size");
			item.Columns.Add("upc");
			item.Columns.Add("mfg");
			item.Columns.Add("color");
			item.Columns.Add("other");
			item.Columns.Add("class");
			item.Columns.Add("retail",System.Type.GetType("System.Decimal"));
			item.Columns.Add("style");
			item.Columns.Add("itemudfc1");
			item.Columns.Add("itemudfc2");
			item.Columns.Add("itemudfc3");
			item.Columns.Add("itemudfc4");
			item.Columns.Add("itemudfc5");
			item.Columns.Add("itemudfd1");
			item.Columns.Add("itemudfd2");
			item.Columns.Add("season");
			item.Columns.Add("xref");
			item.Columns.Add("vendor");
			item.Columns.Add("labeltype");
			itemView = new DataView(item);

			itemCode = new DataTable();
			itemCode.Columns.Add("id_item");
			itemCode.Columns.Add("itemcode");
			itemCodeView = new DataView(itemCode);

			itemChkFields = new DataTable();
			itemChkFields.Columns.Add("caption");
			itemChkFields.Columns.Add("field");
			itemChkFieldsView = new DataView(itemChkFields);
		}

		public void clearTables()
		{
			item.Clear();
		}

		/// <summary>
		/// Returns an empty string on success, or an error message when no item code matches;
		/// cItemChkFields then holds the display text.
		/// </summary>
		public string CheckItem(string itemCode)
		{
			clearTables();
			OleDbConnection conParameter0 = new OleDbConnection();
			conParameter0.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter verify = new OleDbDataAdapter("select " +
				"a.id_item, " +
				"a.itemcode, " +
				"a.desc1, " +
				"a.desc2, " +
				"a.price1, " +
				"a.qoh, " +
				"a.onordqty, " +
				"a.commitqty, " +
				"a.size, " +
				"a.upc, " +
				"a.mfg, " +
				"a.color, " +
				"a.other, " +
				"a.class, " +
				"a.retail, " +
				"a.style, " +
				"a.itemudfc1, " +
				"a.itemudfc2, " +
				"a.itemudfc3, " +
				"a.itemudfc4, " +
				"a.itemudfc5, " +
				"padr(dtoc(a.itemudfd1),10) as itemudfd1, " +
				"padr(dtoc(a.itemudfd2),10) as itemudfd2, " +
				"nvl(b.desc, space(30)) as season, " +
				"a.xref, " +
				"a.vendor, " +
				"a.labeltype " + 
				"from item a " +
				"left join season b on a.id_season = b.id_season " +
				"where a.id_item in " +
				"( select id_item from itemcode where alltrim( upper( itemcode ) ) == ? )", conParameter0);
			// Codes are compared upper-cased and trimmed, so "ab12 " and "AB12" find the same
			// item.
			verify.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
		
			// The existence check runs before the fill, so row 0 below always exists; it costs a
			// second query on the same table.
			if(IsItemInItemCode(itemCode).Equals(false))
			{
				cItemChkFields = "";
				return "ERROR: ItemCode " + System.Web.HttpUtility.HtmlEncode(itemCode) + " does not exist in the system.";
			}

			DataSet ds = new DataSet();
			verify.Fill(ds, "item");

			// When several items share the code, only the first returned row is used.
			DataRowView rowView = ds.Tables["item"].DefaultView[0];
			DataRow myFilter = item.NewRow();
			myFilter["id_item"] = rowView["id_item"].ToString();
			myFilter["itemcode"] = rowView["itemcode"].ToString();
			myFilter["desc1"] = rowView["desc1"].ToString();
			myFilter["desc2"] = rowView["desc2"].ToString();
			// A null numeric column becomes an empty string here and makes Convert.ToDecimal
			// throw.
			myFilter["price1"] = Convert.ToDecimal(rowView["price1"].ToString());
			myFilter["qoh"] = Convert.ToDecimal(rowView["qoh"].ToString());
			myFilter["onordqty"] = Convert.ToDecimal(rowView["onordqty"].ToString());
			myFilter["commitqty"] = Convert.ToDecimal(rowView["commitqty"].ToString());
			myFilter["size"] = rowView["size"].ToString();
			myFilter["upc"] = rowView["upc"].ToString();
			myFilter["mfg"] = rowView["mfg"].ToString();
			myFilter["color"] = rowView["color"].ToString();
			myFilter["other"] = rowView["other"].ToString();
			myFilter["class"] = rowView["class"].ToString();
			myFilter["retail"] = Convert.ToDecimal(rowView["retail"].ToString());
			myFilter["style"] = rowView["style"].ToString();
			myFilter["itemudfc1"] = rowView["itemudfc1"].ToString();
			myFilter["itemudfc2"] = rowView["itemudfc2"].ToString();
			myFilter["itemudfc3"] = rowView["itemudfc3"].ToString();
			myFilter["itemudfc4"] = rowView["itemudfc4"].ToString();
			myFilter["itemudfc5"] = rowView["itemudfc5"].ToString();
			myFilter["itemudfd1"] = rowView["itemudfd1"].ToString();
			myFilter["itemudfd2"] = rowView["itemudfd2"].ToString();
			myFilter["season"] = rowView["season"].ToString();
			myFilter["xref"] = rowView["xref"].ToString();
			myFilter["vendor"] = rowView["vendor"].ToString();
			myFilter["labeltype"] = rowView["labeltype"].ToString();
			item.Rows.Add(myFilter);
			cLabelType = rowView["labeltype"].ToString();
			
			string message = "";
			OleDbConnection conParameter2 = new OleDbConnection();
			// The field list comes from a separate data source, DataPath3.
			conParameter2.ConnectionString = ConfigurationSettings.AppSettings["DataPath3"];
			OleDbDataAdapter verifyItemChkFields = new OleDbDataAdapter("select * from ItemChkFields where !deleted() and showfield order by rank",
				conParameter2);
			DataSet dsItemChkFields = new DataSet();
			verifyItemChkFields.Fill(dsItemChkFields, "ItemChkFields");
			int i;
			DataRowView rvItemChkFields;
			if(dsItemChkFields.Tables["itemChkFields"].Rows.Count > 0)
			{
				// Each shown field is printed as caption, space, value, then a line break, e.g.
				// "Price 9.99<br>"; the field name must match a column of the item table or the
				// lookup throws.
				for(i=0; i<dsItemChkFields.Tables["itemChkFields"].Rows.Count; i++)
				{
					rvItemChkFields = dsItemChkFields.Tables["ItemChkFields"].DefaultView[i];
					// This row is never added, so ItemChkFields stays empty.
					DataRow dr = itemChkFields.NewRow();
					message = message + rvItemChkFields["caption"].ToString().Trim() + " ";
					message += myFilter[rvItemChkFields["field"].ToString().Trim()].ToString().Trim();
					message += "<br>";
				}
			}

			cItemChkFields = message.ToString();
			return "";
		}
		
		public bool IsItemInItemCode(string itemCode)
		{
			bool t = true;
			
			OleDbConnection con = new OleDbConnection();
			con.ConnectionString = ConfigurationSettings.AppSettings["DataPath"];
			OleDbDataAdapter addCheck = new OleDbDataAdapter("select id_item, itemcode from itemcode where alltrim( upper( itemcode ) ) == ?", con);
			addCheck.SelectCommand.Parameters.Add(new OleDbParameter("itemCode", itemCode.ToUpper()));
			DataSet ds = new DataSet();
			addCheck.Fill(ds, "itemCode");
			if(ds.Tables["itemCode"].Rows.Count < 1)
			{
				t = false;
			}
			return t;
		}
	}
}
