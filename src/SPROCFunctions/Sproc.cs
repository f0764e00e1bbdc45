/*
 * Loads a stored procedure's parameter list by running the system procedure sp_sproc_columns for
 * the given name. It turns each returned row, except the return value, into a Param appended to
 * Params. SqlConn must be set before LoadParamDetails is called, because its LiveConn becomes the
 * command's connection.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace SPROCFunctions
{
	public class Sproc
	{
		public Connection SqlConn;
		public string Name;
		public System.Collections.ArrayList Params;
        

		public Sproc()
		{
			Params = new System.Collections.ArrayList();
		}

		public void LoadParamDetails(string sprocName)
		{
			this.Name = sprocName;

            SqlCommand Cmd = new SqlCommand();

            Cmd.Connection = this.SqlConn.LiveConn;
            Cmd.CommandText = "sp_sproc_columns";
            Cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // The procedure name is passed as NVarChar of size 390; the rows read below supply
            // COLUMN_NAME, TYPE_NAME, LENGTH and COLUMN_TYPE.
            Cmd.Parameters.Add(new SqlParameter("@procedure_name", System.Data.SqlDbType.NVarChar ,390));
            Cmd.Parameters["@procedure_name"].Value = sprocName;

            
            this.SqlConn.OpenConnection();
            SqlDataAdapter DA = new SqlDataAdapter(Cmd);
            DataSet DSParamDetails = new DataSet();
            DA.Fill(DSParamDetails, "ParamDetails");
            this.SqlConn.CloseConnection();
			System.Data.DataTable dtParamDetails = DSParamDetails.Tables["ParamDetails"];

			if (dtParamDetails.Rows.Count > 0)
			{
				foreach(System.Data.DataRow dr in dtParamDetails.Rows)
				{
					Param SprocParam = new Param();
					
					//filter out the RETURN_VALUE type parameter, only inc input and output parameters
					if (int.Parse(dr["COLUMN_TYPE"].ToString()) != (int)Param.Types.SQL_RETURN_VALUE)
					{
						SprocParam.Name = dr["COLUMN_NAME"].ToString();
                        if (SprocParam.Name.StartsWith("@"))
                        {
                            // Strips a leading @, so '@CustomerId' becomes 'CustomerId', the form
                            // later put into <param-name/>.
                            SprocParam.Name = SprocParam.Name.Substring(1, SprocParam.Name.Length - 1);
                        }
						SprocParam.DataType = dr["TYPE_NAME"].ToString();
						SprocParam.Length = int.Parse(dr["LENGTH"].ToString());
						SprocParam.Type = int.Parse(dr["COLUMN_TYPE"].ToString());
						// Entries are appended to whatever Params already holds; nothing here
						// clears the list between calls.
						this.Params.Add(SprocParam);
					}
				}
			}

		}
	}
}
