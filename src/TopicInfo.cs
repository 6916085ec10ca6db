/*
 * Carries one question between the bank loaders and MainForm as plain public fields. The text
 * fields hold RTF documents, as the tests show. The eleven-argument constructor passes null as
 * option E to the twelve-argument one, and MainForm clears a box when it meets null. Neither
 * constructor sets ROWSNUM, so the code building the object must fill it in afterwards.
 */
using System;

namespace qgthreeNet
{
    /// <summary>
    /// 一道题，供界面显示
    /// </summary>
    class TopicInfo
    {
        public int ID;
        public int TH;
        public int TMORDERID;
        public String TITLE;
        public String OPTIONA;
        public String OPTIONB;
        public String OPTIONC;
        public String OPTIOND;
        public String OPTIONE;
        public String TYPES;
        public String ANALYSIS;
        public String ANSWER;
        // 本套题的题数
        public int ROWSNUM;

        // IT基础：没有选项E
        public TopicInfo(int id, int th, int tmorderid, String title, String optionA, String optionB, String optionC, String optionD, String types, String analysis, String answer)
            : this(id, th, tmorderid, title, optionA, optionB, optionC, optionD, null, types, analysis, answer)
        {
        }

        // 模拟程序
        public TopicInfo(int id, int th, int tmorderid, String title, String optionA, String optionB, String optionC, String optionD, String optionE, String types, String analysis, String answer)
        {
            ID = id;
            TH = th;
            TMORDERID = tmorderid;
            TITLE = title;
            OPTIONA = optionA;
            OPTIONB = optionB;
            OPTIONC = optionC;
            OPTIOND = optionD;
            // If ROWSNUM were left at 0, MainForm would show "1 / 0", and its next button would
            // never advance because index < -1 is never true.
            OPTIONE = optionE;
            TYPES = types;
            ANALYSIS = analysis;
            ANSWER = answer;
        }
    }
}
