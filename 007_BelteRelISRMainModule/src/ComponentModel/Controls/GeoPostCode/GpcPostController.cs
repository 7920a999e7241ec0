/*
 * Reads postcodes and their place names from the database into a new list of GpcPostNode objects,
 * one per row the query returns. Load stores the given root in _root, takes a connection from it
 * and runs a single text command. The caller gets the list, which is empty when no rows match.
 */
using System.Collections.Generic;
using System.Linq;

namespace BelteRel.ISR.MainModule.ComponentModel.Controls.GeoPostCode {
	internal class GpcPostController {

        ISRRootNode _root;

        // return a list of all postcodes in the database :
        public List<GpcPostNode> Load(ISRRootNode root) {

            List<GpcPostNode> resultList = new List<GpcPostNode>();
            _root = root;

            using (System.Data.SqlClient.SqlConnection con = root.AllocateConnection()) {

                // The query joins each postcode to its place through the shared ALORT column, and
                // select distinct removes repeated postcode, place name and suffix combinations.
                BelteRel.Common.Data.FFDataReaderAdapter reader = new BelteRel.Common.Data.FFDataReaderAdapter(

                                                                        new System.Data.SqlClient.SqlCommand {
                                                                            Connection = con,
                                                                            CommandType = System.Data.CommandType.Text,
                                                                            CommandText = "select distinct " +

                                                                                            "POSTPLZ.PLZ, " +
                                                                                            "POSTORTE.ONAME, " +
	                                                                                        "POSTORTE.OZUSATZ " +
                                                                                            "from POSTPLZ " +

                                                                                            "inner join POSTORTE " +
                                                                                                "on POSTORTE.ALORT = POSTPLZ.ALORT "

                                                                        }.ExecuteReader());

                // The try/finally closes the reader before the using block disposes the
                // connection, even when Read or Get throws partway through the rows.
                try {
                    while (reader.Read()) {

                        GpcPostNode node = new GpcPostNode();
                        node.PostCode = reader.Get<string>("PLZ", null);
                        node.Description = reader.Get<string>("ONAME", null);

                        resultList.Add(node);

                    }//while

                } finally {
                    reader.Close();
                }
                
            }//using connection
 
            return resultList;
        
        }

	}
}
