/*
 * Loads the questions for PublicVariant.TopicNum from a Jet OLE DB file into the shared DataSet
 * table itBaseAll. It then restores their text with Decipher.StartDecipherDb and serves single
 * rows as TopicInfo objects. GetItBaseAll must run before GetItBaseTableValue, which otherwise
 * finds no table and fails with a null reference.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace qgthreeNet
{
    class ItBase
    {
        public void GetItBaseAll()
        {    
            int th = PublicVariant.TopicNum;

            PublicVariant.conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\image\\img" + PublicVariant.TopicNum + ".jpg");
            PublicVariant.conn.Open();
            // The column order here fixes the numeric indexes read in GetItBaseTableValue; ifpic
            // is selected only for the decipher pass.
            OleDbDataAdapter odda = new OleDbDataAdapter("select id,th,tmorderid,title,optionA,OptionB,OptionC,OptionD,types,analysis,answer,ifpic from vbtopic where th=" + th + "  order by tmorderid", PublicVariant.conn);

            odda.Fill(PublicVariant.ds, "itBaseAll");
            Decipher.StartDecipherDb(PublicVariant.ds.Tables["itBaseAll"]);
            PublicVariant.conn.Close();
        }
        public TopicInfo GetItBaseTableValue(int index)
        {
            DataTable drx = PublicVariant.ds.Tables["itBaseAll"];
            // Text fields are wrapped in rtfStart and rtfEnd, while types and answer are passed
            // raw. The index must be below the row count, or Rows throws.
            TopicInfo topicInfo = new TopicInfo(
            Convert.ToInt16(drx.Rows[index][0]),
            Convert.ToInt16(drx.Rows[index][1]),
            Convert.ToInt16(drx.Rows[index][2]),
            PublicVariant.rtfStart + drx.Rows[index][3].ToString() + PublicVariant.rtfEnd, //topname
            PublicVariant.rtfStart + drx.Rows[index][4].ToString() + PublicVariant.rtfEnd,//A
            PublicVariant.rtfStart + drx.Rows[index][5].ToString() + PublicVariant.rtfEnd,//B
            PublicVariant.rtfStart + drx.Rows[index][6].ToString() + PublicVariant.rtfEnd,//C
            PublicVariant.rtfStart + drx.Rows[index][7].ToString() + PublicVariant.rtfEnd,//D
            drx.Rows[index][8].ToString(),
            PublicVariant.rtfStart + drx.Rows[index][9].ToString() + PublicVariant.rtfEnd, //analysis
            drx.Rows[index][10].ToString());

            topicInfo.ROWSNUM = drx.Rows.Count;

            return topicInfo;           
        }  
    }
}
