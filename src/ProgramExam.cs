/*
 * Follows the same loading path as ItBase for questions with a fifth option. GetProgramAll fills
 * the shared table softwareBaseAll and deciphers it with StartFourDecipherDb, and
 * GetProgramTableValue turns one row into a TopicInfo with options A to E. The table is filled
 * only when it is not yet in PublicVariant.ds. Later calls, even after TopicNum changes, therefore
 * keep the first loaded rows while still opening and closing the connection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace qgthreeNet
{
    class ProgramExam
    {
        //模拟程序
        public void GetProgramAll()
        {    
            int th = PublicVariant.TopicNum;

            PublicVariant.conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Application.StartupPath + "\\image\\img" + PublicVariant.TopicNum + ".jpg");
            PublicVariant.conn.Open();
            OleDbDataAdapter odda = new OleDbDataAdapter("select id,th,tmorderid,title,optionA,OptionB,OptionC,OptionD,optionE,types,analysis,answer,ifpic from vbtopic where th=" + th + "  order by tmorderid", PublicVariant.conn);


            // The guard also keeps the in-place decipher pass from running again over rows that
            // were already restored.
            if (!PublicVariant.ds.Tables.Contains("softwareBaseAll"))
            {
                odda.Fill(PublicVariant.ds, "softwareBaseAll");
                Decipher.StartFourDecipherDb(PublicVariant.ds.Tables["softwareBaseAll"]);
            }
            PublicVariant.conn.Close();
        }
        public TopicInfo GetProgramTableValue(int index)
        {
            DataTable drx = PublicVariant.ds.Tables["softwareBaseAll"];
            // Indexes follow the query: 8 is optionE, 9 types, 10 analysis and 11 answer; ifpic at
            // 12 is not passed on.
            TopicInfo topicInfo = new TopicInfo(
            Convert.ToInt16(drx.Rows[index][0]),
            Convert.ToInt16(drx.Rows[index][1]),
            Convert.ToInt16(drx.Rows[index][2]),
            PublicVariant.rtfStart + drx.Rows[index][3].ToString() + PublicVariant.rtfEnd,//topname
            PublicVariant.rtfStart + drx.Rows[index][4].ToString() + PublicVariant.rtfEnd,//A
            PublicVariant.rtfStart + drx.Rows[index][5].ToString() + PublicVariant.rtfEnd,//B
            PublicVariant.rtfStart + drx.Rows[index][6].ToString() + PublicVariant.rtfEnd,//C
            PublicVariant.rtfStart + drx.Rows[index][7].ToString() + PublicVariant.rtfEnd,//D
            PublicVariant.rtfStart + drx.Rows[index][8].ToString() + PublicVariant.rtfEnd,//E
            drx.Rows[index][9].ToString(),
            PublicVariant.rtfStart + drx.Rows[index][10].ToString() + PublicVariant.rtfEnd, //analysis
            drx.Rows[index][11].ToString());

            topicInfo.ROWSNUM = drx.Rows.Count;

            return topicInfo;           
        }
    }
}
