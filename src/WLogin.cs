/*
 * Checks a login against the users table named by the UsersTable application setting. checkUsers
 * requires exactly one row whose trimmed, upper-cased username equals the upper-cased input. It
 * decodes that row's stored password with decrypt and compares it to the input, ignoring case and
 * outer spaces. It returns "" on success or an error message otherwise. On success cUserName holds
 * the stored username, and after a wrong password it is reset to "".
 */
namespace norvalor
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Text;

    using System.Configuration;

    /// <summary>
    /// Summary description for WLogin.
    /// </summary>
    public class WLogin
    {
        private DataTable usersTable;
        public DataTable UsersTable
        {
            get {return usersTable;}
        }
	    internal string cUserName = "";

        public WLogin()
        {
            usersTable = new DataTable();
            usersTable.Columns.Add("id");
            usersTable.Columns.Add("username");
            usersTable.Columns.Add("password");
        }



        public string checkUsers(string cUserName, string cPassword)
        {

            OleDbConnection myConnection = new OleDbConnection();
            myConnection.ConnectionString = ConfigurationSettings.AppSettings["UsersTable"];

            // Only the stored name is trimmed, so input with leading or trailing spaces does not
            // match.
            OleDbDataAdapter myCommand = new OleDbDataAdapter("select * from users where upper( alltrim( username ) ) == ?", myConnection);
            myCommand.SelectCommand.Parameters.AddWithValue("username", cUserName.ToUpper());

            // Create and Fill the Data Set
            DataSet dsTable = new DataSet();
            myCommand.Fill(dsTable, "UsersTable");

            // Both zero matches and duplicate usernames produce "Invalid UserName".
            if (dsTable.Tables["UsersTable"].Rows.Count != 1) 
            {
                return "Invalid UserName";
            }

            DataRowView currentRow = dsTable.Tables["UsersTable"].DefaultView[0];

            this.cUserName = currentRow["username"].ToString();

            // get decrypted password
            string cPasswordDecrypted = "";

            // A blank stored password leaves the decoded value as "", so only blank or all-space
            // input matches it.
            if( currentRow["password"].ToString().Trim().Length > 0 ) 
            {  
                // The stored username, not the typed one, is the key, so its exact case and
                // spacing matter.
                cPasswordDecrypted = decrypt( currentRow["username"].ToString(), currentRow["password"].ToString() );
            }

            if( cPasswordDecrypted.ToUpper().Trim().Equals( cPassword.Trim().ToUpper() ) ) 
            {  
                return "";
            }

            // Clears the name set above so a failed check leaves no user recorded.
            this.cUserName = "";
            return "Invalid Password";
        }



        /// <summary>
        /// Each stored character's code page 1252 byte has subtracted from it the matching key
        /// character code and its one-based position. Example: byte 100, key 'a' (97), position 0:
        /// 100 − 97 − 1 = 2, giving char 2.
        /// </summary>
        public string decrypt( string cUserName, string cEncryptedPassword )
        {
	      int nLen = 0;
	      string cKey = "";
	      string cResult ="";
	      int nCurrByte = 0;
	      int nKeyByte  = 0;
	      int nAsciiVal = 0;
	      int nAsciiKey = 0;

	      nLen = cEncryptedPassword.Length;   // length of input data

	      cKey = cUserName;

	      // Repeats the username until the key is at least as long as the input. Example: name
	      // "ab" and length 5 give "ababab".
	      while ( cKey.Length < nLen )  // key must be >= either length !!!
	      {
              cKey = cKey +  cUserName;
	      }

	      // Code page 1252 encodes each character as one byte, so the byte array length equals
	      // nLen.
	      Encoding enc = Encoding.GetEncoding( 1252 );

	      byte[] bytes;
	      bytes = enc.GetBytes( cEncryptedPassword );

	      nCurrByte = 0;

	      // loop thru each byte, doing cvts
	      while ( nCurrByte < nLen )
	      {
		     //get a byte from the string (ASCII)
		     nAsciiVal = bytes[nCurrByte];

		     // get corresponding key byte...subtract key byte
		     nAsciiKey = char.Parse( cKey.Substring( nCurrByte, 1 ) );

		     // subtract is the decryption !!!
		     nKeyByte = nAsciiVal - nAsciiKey - ( nCurrByte + 1 );

		     // convert num to a char, append to result string
             if (nKeyByte < 1)
             {
                // A result below 1 becomes a space. Trailing spaces from this are removed by the
                // Trim in checkUsers.
                cResult = cResult+" ";
             }
             else
             {
                // Values of 1 or more are appended as the character with that code.
                cResult = cResult + ((char) nKeyByte).ToString();
             }
		     nCurrByte = nCurrByte + 1;  // go to next
	      }

	      return cResult;
        }

    }
}
