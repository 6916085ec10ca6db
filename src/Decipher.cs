/*
 * Restores question rows loaded into a DataTable by rewriting their text columns in place.
 * StartDecipherDb and StartFourDecipherDb walk each row and drop the first 30 characters of title,
 * options and analysis. For rows whose ifpic is false, they also shift every remaining character
 * up by tmorderId mod 7 through getDecipherDb, Asc and Chr. StartDecipherDbOperate instead drops
 * 100 leading characters from title and analysis. Because the tables are changed in place, running
 * a pass twice over the same rows strips and shifts them again.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;

namespace qgthreeNet
{
    /// <summary>
    /// 从数据库中取题
    /// 将取出的题去掉前30位标志，再按ascii码偏移还原
    /// 这是关于题验证的改变
    /// </summary>
    class Decipher
    {
        /// <summary>
        /// Expects the columns tmorderId, ifpic, title, optionA to optionD and analysis. A
        /// tmorderId outside the Int16 range makes Convert throw, and a DBNull ifpic fails the
        /// Boolean cast.
        /// </summary>
        public static void StartDecipherDb(DataTable drx)
        {
            for (int j = 0; j < drx.Rows.Count; j++)
            {
                #region title
                // The shift is 0 to 6 for non-negative ids; for example, tmorderId 17 gives 3. A
                // negative id yields a negative remainder and so a downward shift.
                int k = Convert.ToInt16(drx.Rows[j]["tmorderId"]) % 7;

                Boolean ifPic = (Boolean)(drx.Rows[j]["ifpic"]);
                // Picture rows only lose the 30-character prefix; their text is not shifted.
                if (ifPic)
                {
                    drx.Rows[j]["title"] = getDecipherPictureDb(drx.Rows[j]["title"].ToString());

                    String str = drx.Rows[j]["optionA"].ToString();
                    // A blank optionA marks a question without choices, so optionB to optionD are
                    // then left untouched even if they hold text.
                    if (str.Trim().Length > 0)
                    {
                        drx.Rows[j]["optionA"] = getDecipherPictureDb(drx.Rows[j]["optionA"].ToString());
                        drx.Rows[j]["optionB"] = getDecipherPictureDb(drx.Rows[j]["optionB"].ToString());
                        drx.Rows[j]["optionC"] = getDecipherPictureDb(drx.Rows[j]["optionC"].ToString());
                        drx.Rows[j]["optionD"] = getDecipherPictureDb(drx.Rows[j]["optionD"].ToString());
                    }
                    drx.Rows[j]["analysis"] = getDecipherPictureDb(drx.Rows[j]["analysis"].ToString());
                }
                else
                {
                    drx.Rows[j]["title"] = getDecipherDb(drx.Rows[j]["title"].ToString(), k);

                    String str = drx.Rows[j]["optionA"].ToString();
                    if (str.Trim().Length > 0)
                    {
                        drx.Rows[j]["optionA"] = getDecipherDb(drx.Rows[j]["optionA"].ToString(), k);
                        drx.Rows[j]["optionB"] = getDecipherDb(drx.Rows[j]["optionB"].ToString(), k);
                        drx.Rows[j]["optionC"] = getDecipherDb(drx.Rows[j]["optionC"].ToString(), k);
                        drx.Rows[j]["optionD"] = getDecipherDb(drx.Rows[j]["optionD"].ToString(), k);
                    }
                    drx.Rows[j]["analysis"] = getDecipherDb(drx.Rows[j]["analysis"].ToString(), k);
                }
               
                #endregion
            }
        }

        /// <summary>
        /// Same pass as StartDecipherDb, for tables that also carry optionE.
        /// </summary>
        public static void StartFourDecipherDb(DataTable drx)
        {
            for (int j = 0; j < drx.Rows.Count; j++)
            {
                #region title
                int k = Convert.ToInt16(drx.Rows[j]["tmorderId"]) % 7;

                Boolean ifPic = (Boolean)(drx.Rows[j]["ifpic"]);
                if (ifPic)
                {
                    drx.Rows[j]["title"] = getDecipherPictureDb(drx.Rows[j]["title"].ToString());

                    String str = drx.Rows[j]["optionA"].ToString();
                    String str1 = drx.Rows[j]["optionE"].ToString();
                    if (str.Trim().Length > 0)
                    {
                        drx.Rows[j]["optionA"] = getDecipherPictureDb(drx.Rows[j]["optionA"].ToString());
                        drx.Rows[j]["optionB"] = getDecipherPictureDb(drx.Rows[j]["optionB"].ToString());
                        drx.Rows[j]["optionC"] = getDecipherPictureDb(drx.Rows[j]["optionC"].ToString());
                        drx.Rows[j]["optionD"] = getDecipherPictureDb(drx.Rows[j]["optionD"].ToString());
                        // optionE is handled only when both optionA and optionE are non-blank.
                        if (str1.Trim().Length > 0)
                        {
                            drx.Rows[j]["optionE"] = getDecipherPictureDb(drx.Rows[j]["optionE"].ToString());                           
                        }
                    }
                    drx.Rows[j]["analysis"] = getDecipherPictureDb(drx.Rows[j]["analysis"].ToString());
                }
                else
                {
                    drx.Rows[j]["title"] = getDecipherDb(drx.Rows[j]["title"].ToString(), k);

                    String str = drx.Rows[j]["optionA"].ToString();
                    String str1 = drx.Rows[j]["optionE"].ToString();
                    if (str.Trim().Length > 0)
                    {
                        drx.Rows[j]["optionA"] = getDecipherDb(drx.Rows[j]["optionA"].ToString(), k);
                        drx.Rows[j]["optionB"] = getDecipherDb(drx.Rows[j]["optionB"].ToString(), k);
                        drx.Rows[j]["optionC"] = getDecipherDb(drx.Rows[j]["optionC"].ToString(), k);
                        drx.Rows[j]["optionD"] = getDecipherDb(drx.Rows[j]["optionD"].ToString(), k);
                        if (str1.Trim().Length > 0)
                        {
                            drx.Rows[j]["optionE"] = getDecipherDb(drx.Rows[j]["optionE"].ToString(), k);
                        }
                    }
                    drx.Rows[j]["analysis"] = getDecipherDb(drx.Rows[j]["analysis"].ToString(), k);
                }

                #endregion
            }
        }

        public static void StartDecipherDbOperate(DataTable drx)
        {
            for (int j = 0; j < drx.Rows.Count; j++)
            {
                // Substring(100) throws ArgumentOutOfRangeException for any title or analysis
                // shorter than 100 characters.
                drx.Rows[j]["title"] = drx.Rows[j]["title"].ToString().Substring(100);
                drx.Rows[j]["analysis"] = drx.Rows[j]["analysis"].ToString().Substring(100);
            }
        }
        

        public static String getDecipherDb(String str, int num)
        {
            // Strings shorter than 30 characters make Substring throw. For example, with num 3 and
            // remaining text "abc", the codes become 97+3, 98+3 and 99+3, giving "def".
            str = str.Substring(30);
            int len = str.Length;
            String st = "";

            for (int i = 0; i < len; i++)
            {
                st += Chr(Asc(str.Substring(i, 1)) + num);
            }
            return st;
        }
        public static String getDecipherPictureDb(String str)
        {
            return str.Substring(30);
        }
        
        /// <summary>
        /// Returns the ASCII byte of a one-character string. ASCIIEncoding turns any non-ASCII
        /// character into '?' (63), so such characters come back as '?' plus the shift.
        /// </summary>
        private static Int32 Asc(String character)
        {
            if (character.Length == 1)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                return asciiEncoding.GetBytes(character)[0];
            }
            else
            {
                throw new Exception("Character is not valid.");
            }
        }

        private static String Chr(int asciiCode)
        {
            // Codes 128 to 255 pass this check, but ASCIIEncoding decodes those bytes as '?'.
            // Since Asc returns at most 127 and the shift is at most 6, calls from getDecipherDb
            // never reach the throw.
            if (asciiCode >= 0 && asciiCode <= 255)
            {
                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                byte[] byteArray = new byte[] { (byte)asciiCode };
                return asciiEncoding.GetString(byteArray);
            }
            else
            {
                throw new Exception("ASCII Code is not valid.");
            }
        }
        /// <summary>
        /// 根据条件对数据内记录进行搜索
        /// </summary>
        /// <param name="dt">DataTable形式的数组</param>
        /// <param name="strWhere">查询条件</param>
        public DataTable ScreenDataTable(DataTable dt, string strWhere)
        {
            // An empty table is returned as the same instance rather than a copy, and strWhere is
            // not evaluated then. Otherwise Clone copies only the schema, Select applies the
            // filter expression (a malformed one throws), and each match is added by value through
            // ItemArray.
            if (dt.Rows.Count == 0)
            {
                return dt;
            }

            DataTable ndt = dt.Clone();
            DataRow[] tmpDr;
            tmpDr = dt.Select(strWhere);
            foreach (DataRow dr in tmpDr)
            {
                ndt.Rows.Add(dr.ItemArray);
            }
            return ndt;
        }

    }

}
