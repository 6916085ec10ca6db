/*
 * Builds a fixed-layout window for entering a registration code, choosing a topic set, and paging
 * through questions from one of two banks. Loading a bank sets the shared PublicVariant.TopicNum
 * and a fresh PublicVariant.ds, then runs that bank's bulk loader. It then keeps the bank's
 * per-index getter in getTopic, so ShowTopic can fetch each question on demand. The fields topic
 * and index track the question on screen. The navigation buttons and ShowAnswer do nothing until a
 * bank has been loaded and topic is set. The title bar shows the licence state, refreshed at
 * startup and after each registration.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace qgthreeNet
{
    /// <summary>
    /// 主窗口：注册、选择题套、IT基础与模拟程序的做题
    /// </summary>
    class MainForm : Form
    {
        private TextBox txtCode = new TextBox();
        private NumericUpDown numTopic = new NumericUpDown();
        private Label lblPosition = new Label();
        private Label lblAnswer = new Label();
        // 题目、选项A至E
        private RichTextBox[] rtbTopic = new RichTextBox[6];
        private RichTextBox rtbAnalysis = new RichTextBox();
        /// <summary>
        /// Holds the loaded bank's per-index getter, set by LoadTopics. It is null until a bank is
        /// loaded, which is why every handler checks topic before calling it.
        /// </summary>
        private Func<int, TopicInfo> getTopic;
        private TopicInfo topic;
        /// <summary>
        /// Zero-based position of topic within its set. It is shown to the user as index + 1.
        /// </summary>
        private int index;

        public MainForm()
        {
            ClientSize = new Size(760, 600);
            numTopic.Minimum = 1;
            numTopic.Maximum = 999;
            // Value is assigned after Minimum and Maximum because NumericUpDown throws
            // ArgumentOutOfRangeException for an out-of-range Value. With the default maximum of
            // 100, a TopicNum of 150 would fail here.
            numTopic.Value = PublicVariant.TopicNum;

            #region 控件
            Place(new Label { Text = "注册码" }, 10, 12, 50, 20);
            Place(txtCode, 60, 10, 200, 24);
            Place(NewButton("注册", Register), 265, 8, 60, 26);
            Place(new Label { Text = "题套" }, 345, 12, 35, 20);
            Place(numTopic, 380, 10, 60, 24);
            Place(NewButton("IT基础", LoadItBase), 450, 8, 80, 26);
            Place(NewButton("模拟程序", LoadProgram), 535, 8, 80, 26);

            Place(rtbTopic[0] = new RichTextBox(), 10, 45, 740, 100);
            // Element 0 is the question box and elements 1 to 5 hold options A to E, with each
            // label letter computed as 'A' + i - 1. Each row sits at y = 105 + i * 50, so A is at
            // 155 and E at 355, ending at 400, just above the buttons at 410.
            for (int i = 1; i < rtbTopic.Length; i++)
            {
                Place(new Label { Text = ((char)('A' + i - 1)).ToString() }, 10, 105 + i * 50, 20, 20);
                Place(rtbTopic[i] = new RichTextBox(), 30, 105 + i * 50, 720, 45);
            }

            // The previous and next buttons keep index within 0 to ROWSNUM - 1 of the current set.
            // On a four-question set, next stops at index 3.
            Place(NewButton("上一题", delegate { if (topic != null && index > 0) ShowTopic(index - 1); }), 10, 410, 70, 26);
            Place(NewButton("下一题", delegate { if (topic != null && index < topic.ROWSNUM - 1) ShowTopic(index + 1); }), 85, 410, 70, 26);
            Place(NewButton("答案", ShowAnswer), 160, 410, 70, 26);
            Place(lblPosition, 240, 414, 100, 20);
            Place(lblAnswer, 340, 414, 400, 20);
            Place(rtbAnalysis, 10, 445, 740, 145);
            #endregion

            ShowVersion();
        }

        /// <summary>
        /// Uses absolute bounds with no anchoring, so the layout does not follow window resizing.
        /// </summary>
        private void Place(Control control, int x, int y, int width, int height)
        {
            control.Bounds = new Rectangle(x, y, width, height);
            Controls.Add(control);
        }

        private Button NewButton(String text, EventHandler click)
        {
            Button button = new Button { Text = text };
            button.Click += click;
            return button;
        }

        // 正式版还是试用版
        private void ShowVersion()
        {
            Text = "qgthreeNet - " + (Verification.ifOfficialVersion() ? "正式版" : "试用版");
        }

        private void Register(object sender, EventArgs e)
        {
            // The title is refreshed right after saving, so it shows at once whether the entered
            // code made this an official copy.
            Verification.createVerificationFile(txtCode.Text);
            ShowVersion();
        }

        private void LoadItBase(object sender, EventArgs e)
        {
            ItBase itBase = new ItBase();
            LoadTopics(itBase.GetItBaseAll, itBase.GetItBaseTableValue);
        }

        private void LoadProgram(object sender, EventArgs e)
        {
            ProgramExam programExam = new ProgramExam();
            LoadTopics(programExam.GetProgramAll, programExam.GetProgramTableValue);
        }

        // GetItBaseAll 追加到已有的表，GetProgramAll 保留已有的表，所以每次加载前换一个新的 DataSet
        private void LoadTopics(Action getAll, Func<int, TopicInfo> getTopicValue)
        {
            // Copied before loading because the bank loaders read PublicVariant.TopicNum to pick
            // which set's file to open.
            PublicVariant.TopicNum = (int)numTopic.Value;
            PublicVariant.ds = new DataSet();
            getAll();
            getTopic = getTopicValue;
            ShowTopic(0);
        }

        private void ShowTopic(int i)
        {
            // The result is assigned before index, and both come after the getter returns. If the
            // getter throws, the previously shown question and position stay intact.
            topic = getTopic(i);
            index = i;
            // The order matches rtbTopic: the title goes to box 0, and options A to E go to boxes
            // 1 to 5.
            String[] parts = { topic.TITLE, topic.OPTIONA, topic.OPTIONB, topic.OPTIONC, topic.OPTIOND, topic.OPTIONE };
            for (int j = 0; j < parts.Length; j++)
            {
                // IT基础没有选项E
                if (parts[j] == null)
                    rtbTopic[j].Clear();
                else
                    rtbTopic[j].Rtf = parts[j];
            }
            // For example, i = 0 in a four-question set shows "1 / 4".
            lblPosition.Text = (i + 1) + " / " + topic.ROWSNUM;
            // The answer and analysis of the previous question are cleared, so a new question
            // stays unanswered until the Answer button is pressed.
            lblAnswer.Text = "";
            rtbAnalysis.Clear();
        }

        private void ShowAnswer(object sender, EventArgs e)
        {
            if (topic == null)
                return;
            lblAnswer.Text = "答案：" + topic.ANSWER;
            // The Rtf setter expects a complete RTF document, which the loaders supply wrapped in
            // rtfStart and rtfEnd.
            rtbAnalysis.Rtf = topic.ANALYSIS;
        }
    }
}
