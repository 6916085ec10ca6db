/*
 * Exercises the two bank loaders, the Decipher helpers and the licence check against the sample
 * bank for topic set 1. Each bank test resets PublicVariant.TopicNum and PublicVariant.ds before
 * loading, because the loaders read that shared state and ItBase appends to existing tables.
 * Expected text is compared only after wrapping it in the same RTF header and trailer that the
 * loaders produce.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace qgthreeNet
{
    /// <summary>
    /// 各项功能在示例题库 image\img1.jpg 上的测试；共用 PublicVariant，所以放在同一个类里依次执行
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// For example, Wrap("Java") is rtfStart + "Java" + "}", the same full document the loader
        /// returns.
        /// </summary>
        private static String Wrap(String body)
        {
            return PublicVariant.rtfStart + body + PublicVariant.rtfEnd;
        }

        [Fact]
        public void ItBaseShowsDecodedQuestionsInOrder()
        {
            PublicVariant.TopicNum = 1;
            PublicVariant.ds = new DataSet();
            ItBase itBase = new ItBase();
            itBase.GetItBaseAll();

            TopicInfo first = itBase.GetItBaseTableValue(0);
            Assert.Equal(4, first.ROWSNUM);
            // Rows come back in TMORDERID order with gaps kept, so index 3 holds order number 9.
            Assert.Equal(new[] { 1, 2, 3, 9 }, Enumerable.Range(0, 4).Select(i => itBase.GetItBaseTableValue(i).TMORDERID));
            Assert.Equal(Wrap("Java"), first.OPTIONC);
            // 图片题只去掉前30位标志
            Assert.Equal(Wrap(@"\u26143?\u22411?"), itBase.GetItBaseTableValue(1).OPTIONA);
            // 简答题：偏移为 9 % 7，没有选项
            TopicInfo essay = itBase.GetItBaseTableValue(3);
            Assert.Equal(Wrap(@"\u31616?\u-28688?CPU\u30340?\u21151?\u-32515?\u12290?"), essay.TITLE);
            Assert.Equal(Wrap(@"\u-28720?\u31639?\u21644?\u25511?\u21046?\u12290?"), essay.ANALYSIS);
            // An essay question with no options still gets a wrapped empty string rather than
            // null, so MainForm sets an empty RTF document instead of clearing the box.
            Assert.Equal(Wrap(""), essay.OPTIONA);
            Assert.Equal("见解析", essay.ANSWER);
        }

        [Fact]
        public void ProgramExamDecodesOptionE()
        {
            PublicVariant.TopicNum = 1;
            PublicVariant.ds = new DataSet();
            ProgramExam programExam = new ProgramExam();
            programExam.GetProgramAll();

            TopicInfo first = programExam.GetProgramTableValue(0);
            Assert.Equal(4, first.ROWSNUM);
            Assert.Equal(Wrap("Fortran"), first.OPTIONE);
            Assert.Equal(Wrap(@"\u32593?\u29366?\u22411?"), programExam.GetProgramTableValue(1).OPTIONE);
            // A missing option E in the program bank is likewise Wrap("") rather than null.
            Assert.Equal(Wrap(""), programExam.GetProgramTableValue(2).OPTIONE);
        }

        [Fact]
        public void MissingBankFileIsAnError()
        {
            PublicVariant.TopicNum = 99;
            PublicVariant.ds = new DataSet();
            // Set 99 has no bank file, and the SQLite stub's FailIfMissing makes opening it throw
            // instead of creating an empty database.
            Assert.ThrowsAny<Exception>(() => new ItBase().GetItBaseAll());
        }

        [Fact]
        public void StartDecipherDbOperateDropsFirstHundredCharacters()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("title");
            dt.Columns.Add("analysis");
            // The test adds 100 padding characters in front of each value and expects exactly
            // those 100 to be removed from every column.
            dt.Rows.Add(new String('x', 100) + "title", new String('y', 100) + "analysis");
            Decipher.StartDecipherDbOperate(dt);
            Assert.Equal("title", dt.Rows[0]["title"]);
            Assert.Equal("analysis", dt.Rows[0]["analysis"]);
        }

        [Fact]
        public void ScreenDataTableKeepsRowsThatMeetTheCondition()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("th", typeof(int));
            dt.Rows.Add(1);
            dt.Rows.Add(2);
            dt.Rows.Add(1);
            Assert.Equal(2, new Decipher().ScreenDataTable(dt, "th = 1").Rows.Count);

            DataTable empty = dt.Clone();
            // An empty table is expected back as the very same instance, not a filtered copy.
            Assert.Same(empty, new Decipher().ScreenDataTable(empty, "th = 1"));
        }

        [Fact]
        public void LicenceNeedsThisMachinesCode()
        {
            String numPath = Path.Combine(Application.StartupPath, "data", "num.dat");
            Directory.CreateDirectory(Path.GetDirectoryName(numPath));
            // Deleting num.dat first makes the test start unlicensed regardless of earlier runs.
            File.Delete(numPath);
            Assert.False(Verification.ifOfficialVersion());

            Verification.createVerificationFile("not-this-machine");
            Assert.Equal("not-this-machine", Verification.getVerificationFile());
            // The code is stored and read back verbatim, yet the copy stays a trial. A stored code
            // alone is not enough; as the test name says, it must be this machine's code.
            Assert.False(Verification.ifOfficialVersion());
        }
    }
}
