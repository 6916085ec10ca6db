using System;
using System.Data;
using System.Data.OleDb;

namespace qgthreeNet
{
    /// <summary>
    /// 全局变量
    /// </summary>
    class PublicVariant
    {
        // 题套号，对应 image\imgN.jpg
        public static int TopicNum = 1;
        public static OleDbConnection conn;
        public static DataSet ds = new DataSet();
        // 把题库字段的 RTF 正文包成完整的 RTF 文档
        public static String rtfStart = @"{\rtf1\ansi\deff0{\fonttbl{\f0\fnil\fcharset134 SimSun;}}\uc1 ";
        public static String rtfEnd = "}";
    }
}
