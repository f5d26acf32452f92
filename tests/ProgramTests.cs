/*
 * Runs the real main window on the shipped data and checks, through its own controls, what a user
 * sees: talk and script searches, the result label, page links, block moves, the empty-keyword
 * message, pane rotation and adding a result to a personal dictionary. Every test body runs as a
 * job on one shared UI thread through OnUi, usually inside InWindow, which shows a fresh window
 * and disposes it afterwards. Searches finish in the background, so tests poll with WaitFor while
 * pumping messages and only then assert. Clicks and link presses are made by calling the controls'
 * non-public event methods through Raise.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using OBNOVIK.ArgUtil;
using SELRALIX.MainForm;
using SearchView.board;
using WeldeRia.App;
using Xunit;

/// <summary>
/// The window as Program.Main makes it, on the shipped data copied beside the tests (the runner
/// runs from there, so Application.StartupPath is that folder), driven through its own controls.
/// </summary>
public class ProgramTests
{
    // Mono's WinForms posts every background job's end to the first thread that made a control,
    // so all the windows live on one thread of their own; each test pumps its messages until
    // the window shows what it waits for.
    static readonly BlockingCollection<Action> s_ui = StartUiThread();

    /// <summary>
    /// Starts one STA background thread that sets a WinForms synchronization context and then runs
    /// queued jobs in order for the rest of the process; because it is a background thread, it
    /// never keeps the test run alive.
    /// </summary>
    static BlockingCollection<Action> StartUiThread()
    {
        // As on Windows under a debugger, a control touched off its own thread throws.
        Control.CheckForIllegalCrossThreadCalls = true;
        BlockingCollection<Action> jobs = new BlockingCollection<Action>();
        Thread thread = new Thread(() =>
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            foreach (Action job in jobs.GetConsumingEnumerable()) job();
        });
        thread.SetApartmentState(ApartmentState.STA);
        thread.IsBackground = true;
        thread.Start();
        return jobs;
    }

    /// <summary>
    /// Queues the body on the UI thread and blocks until it ends. An exception thrown there is
    /// caught, carried back and rethrown here with its original stack, so the test reports the real
    /// failure.
    /// </summary>
    static void OnUi(Action body)
    {
        Exception error = null;
        ManualResetEvent done = new ManualResetEvent(false);
        s_ui.Add(() =>
        {
            try
            {
                body();
            }
            catch (Exception e)
            {
                error = e;
            }
            done.Set();
        });
        done.WaitOne();
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>
    /// Each call gets a fresh, shown window, so no test sees another test's search state; the
    /// window is disposed when the body returns or throws.
    /// </summary>
    static void InWindow(Action<MainForm> body)
    {
        OnUi(() =>
        {
            using (MainForm window = new MainForm())
            {
                window.Show();
                body(window);
            }
        });
    }

    /// <summary>
    /// Searches all nested controls by name and takes the first match; a name that matches nothing
    /// throws from the indexer instead of returning null.
    /// </summary>
    static T Find<T>(Control root, string name) where T : Control
    {
        return (T)root.Controls.Find(name, true)[0];
    }

    /// <summary>
    /// Calls a non-public instance method such as OnMouseDown or OnLinkClicked, which raises the
    /// control's event as real input would.
    /// </summary>
    static void Raise(object target, string method, EventArgs e)
    {
        target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
    }

    static void WaitFor(Func<bool> done)
    {
        WaitFor(done, 30);
    }

    /// <summary>
    /// Pumps messages every 10 ms until the condition holds or the time runs out. It never fails on
    /// its own, so the caller asserts afterwards.
    /// </summary>
    static void WaitFor(Func<bool> done, int seconds)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// The label reads the count, the page over the number of pages, and the keyword, as in "7
    /// 1/1      coffee"; the keyword appears with its outer spaces removed.
    /// </summary>
    static string Label(MainForm window)
    {
        return Find<Label>(window, "m_lblResult").Text;
    }

    /// <summary>
    /// Texts of the result boxes in list order. A box past the last hit holds an empty string,
    /// which is how the tests see where the results end.
    /// </summary>
    static string[] Boxes(MainForm window)
    {
        return Find<Control>(window, "CtrlFlowList").Controls.Cast<Control>().Select(c => c.Text).ToArray();
    }

    /// <summary>
    /// Lines of the block pane with its trailing newlines cut off; an empty pane gives one empty
    /// line.
    /// </summary>
    static string[] Block(MainForm window)
    {
        return Find<Control>(window, "CtrlBlockPage").Text.TrimEnd('\n').Split('\n');
    }

    // Types into the search bar and presses Search, then waits for the label the search ends with.
    static void Search(MainForm window, string keyword, string label)
    {
        Find<TextBox>(window, "txtBoxKeyword").Text = keyword;
        Find<Button>(window, "btnSearch").PerformClick();
        WaitForLabel(window, label);
    }

    static void WaitForLabel(MainForm window, string label)
    {
        // Waits up to 30 seconds, then asserts, so a timeout fails with the label that was
        // actually shown.
        WaitFor(() => Label(window) == label);
        Assert.Equal(label, Label(window));
    }

    static void Click(Control box, MouseButtons button)
    {
        // A mouse-down at 5,5 with one click is enough for a box to react; the right button opens
        // its menu.
        Raise(box, "OnMouseDown", new MouseEventArgs(button, 1, 5, 5, 0));
    }

    [Fact]
    public void TalkSearchShowsSentencesWithTheirKoreanLines()
    {
        InWindow(window =>
        {
            // Seven talk sentences hold coffee. Each box shows the English line, a space, a
            // newline and then its Korean line.
            Search(window, "coffee", "7   1/1      coffee");
            string[] boxes = Boxes(window);
            Assert.Equal("Yes please, I drink coffee every morning before work. \n네 부탁해요, 저는 매일 아침 커피를 마셔요.", boxes[0]);
            Assert.All(boxes.Take(7), b => Assert.Contains("커피", b));
            // Index 7 is the first box past the seven hits.
            Assert.Equal("", boxes[7]);
        });
    }

    [Fact]
    public void DisplayChoiceShowsTheEnglishOrTheKoreanLines()
    {
        InWindow(window =>
        {
            ComboBox kind = Find<ComboBox>(window, "comboKind");
            // Index 1 shows only the English line and index 2 only the Korean one. The second
            // search is waited on by watching its first box change, since its label stays the
            // same.
            kind.SelectedIndex = 1;
            Search(window, "coffee", "7   1/1      coffee");
            Assert.Equal("Yes please, I drink coffee every morning before work. ", Boxes(window)[0]);
            kind.SelectedIndex = 2;
            Find<Button>(window, "btnSearch").PerformClick();
            WaitFor(() => Boxes(window)[0].StartsWith("네"));
            Assert.Equal("네 부탁해요, 저는 매일 아침 커피를 마셔요.", Boxes(window)[0]);
        });
    }

    [Fact]
    public void TwoWordsShowOnlyTheSentencesHoldingBoth()
    {
        InWindow(window =>
        {
            // Spaces side by side or at either end make no word, and later searches still run.
            Search(window, "drink  coffee", "3   1/1      drink  coffee");
            Search(window, " coffee ", "7   1/1      coffee");
            Search(window, "coffee morning", "3   1/1      coffee morning");
            // Only the English half of each box is checked for morning.
            Assert.All(Boxes(window).Take(3), b => Assert.Contains("morning", b.Split('\n')[0]));
            Assert.Equal("", Boxes(window)[3]);
        });
    }

    [Fact]
    public void KoreanWordFindsTheLinesHoldingIt()
    {
        InWindow(window =>
        {
            Search(window, "아침", "8   1/1      아침");
            // A Korean word is checked against the second line of each box, the Korean one.
            Assert.All(Boxes(window).Take(8), b => Assert.Contains("아침", b.Split('\n')[1]));
            Assert.Equal("", Boxes(window)[8]);
        });
    }

    [Fact]
    public void ClickOnAScriptResultShowsItsBlockAndNextAndPreMoveIt()
    {
        InWindow(window =>
        {
            // Script mode is where a clicked result fills the block pane.
            Find<RadioButton>(window, "radScript").PerformClick();
            Search(window, "lamp", "8   1/1      lamp");
            string[] boxes = Boxes(window);

            // Clicking the second hit shows a block that starts at the first hit's line and ends
            // at the clicked one.
            Click(Find<Control>(window, "CtrlFlowList").Controls[1], MouseButtons.Left);
            WaitFor(() => Block(window).Length > 1);
            string[] block = Block(window);
            Assert.Equal(boxes[0], block[0]);
            Assert.Equal(boxes[1], block[block.Length - 1]);

            // Next shows the following 100 lines. Pre then brings back the earlier block with the
            // first line of that next block added.
            Find<Button>(window, "BtnNext").PerformClick();
            WaitFor(() => Block(window).Length == 100);
            string[] next = Block(window);
            Assert.Equal(100, next.Length);

            Find<Button>(window, "BtnPre").PerformClick();
            WaitFor(() => Block(window).Length == block.Length + 1);
            Assert.Equal(block.Concat(next.Take(1)), Block(window));
        });
    }

    // A search ends by showing its label; a click that starts no job, or a job that fails, leaves
    // the block pane empty.
    [Fact]
    public void NoBlockForATalkResultOrAnEmptyBox()
    {
        InWindow(window =>
        {
            Control boxes = Find<Control>(window, "CtrlFlowList");
            Search(window, "coffee", "7   1/1      coffee");
            // A talk result starts no block job, and box 8 lies past the eight script hits, so
            // neither click fills the pane. The one-second wait only gives a wrong job time to
            // show itself.
            Click(boxes.Controls[0], MouseButtons.Left);
            Find<RadioButton>(window, "radScript").PerformClick();
            Search(window, "lamp", "8   1/1      lamp");
            Click(boxes.Controls[8], MouseButtons.Left);
            WaitFor(() => Block(window)[0] != "", 1);
            Assert.Equal(new[] { "" }, Block(window));

            // A block move that fails, here on script data that can't be read, shows no block.
            string sen = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "sdData", "Script.sdc.sen");
            // Moving the script data aside makes the block read fail; the finally block puts it
            // back so later tests still find it.
            File.Move(sen, sen + ".away");
            try
            {
                Click(boxes.Controls[0], MouseButtons.Left);
                WaitFor(() => Block(window)[0] != "", 1);
            }
            finally
            {
                File.Move(sen + ".away", sen);
            }
            Assert.Equal(new[] { "" }, Block(window));
        });
    }

    /// <summary>
    /// Stands in for the search command and records each call as text, so a test can check which
    /// calls came and in what order.
    /// </summary>
    class RecordCmd : ICmd
    {
        public string m_calls = "";
        public void SetKind(int kind) { m_calls += "kind " + kind + ";"; }
        public void Run() { m_calls += "run;"; }
        public void Run(int value) { m_calls += "run " + value + ";"; }
    }

    [Fact]
    public void PageBarShowsTheGroupOfTenAroundThePage()
    {
        OnUi(() =>
        {
            BoardPage bar = new BoardPage();
            RecordCmd cmd = new RecordCmd();
            bar.AttachArg(cmd);
            Func<string> pages = () => string.Join(" ", bar.Controls[0].Controls.Cast<Control>()
                .Select(c => c is LinkLabel ? c.Text : "[" + c.Text + "]"));

            // With 25 pages and page 12, the bar shows the group 11 to 20 between arrows. The >
            // link asks for kind 0 and page 21, the first page of the next group.
            bar.Set(25, 12, false);
            bar.MakePage();
            Assert.Equal("< 11 [12] 13 14 15 16 17 18 19 20 >", pages());
            LinkLabel next = bar.Controls[0].Controls.OfType<LinkLabel>().Last();
            Raise(next, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(next.Links[0]));
            Assert.Equal("kind 0;run 21;", cmd.m_calls);

            // In the last group, 21 to 25, there is no > because no page follows 25.
            bar.Set(25, 21, false);
            bar.MakePage();
            Assert.Equal("< [21] 22 23 24 25", pages());

            // A Korean search whose page was full may have more.
            bar.Set(1, 1, true);
            bar.MakePage();
            Assert.Equal("[1] >", pages());
        });
    }

    [Fact]
    public void PageLinkRunsTheSearchAtThatPage()
    {
        InWindow(window =>
        {
            Find<RadioButton>(window, "radScript").PerformClick();
            // 125 hits at 100 a page make two pages, so page 2 holds 25 results: boxes 0 to 24 are
            // filled and box 25 is empty.
            Search(window, "the", "125   1/2      the");
            LinkLabel two = Find<Control>(window, "m_BoardPage").Controls[0].Controls.OfType<LinkLabel>().Single();
            Assert.Equal("2", two.Text);
            Raise(two, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(two.Links[0]));
            WaitForLabel(window, "125   2/2      the");
            Assert.NotEqual("", Boxes(window)[24]);
            Assert.Equal("", Boxes(window)[25]);
        });
    }

    [Fact]
    public void EmptyKeywordIsRefusedWithAMessage()
    {
        InWindow(window =>
        {
            // The message box is modal, so PerformClick returns only after it closes. A WinForms
            // timer still ticks inside that modal loop, finds the other open form and closes it.
            Form message = null;
            System.Windows.Forms.Timer close = new System.Windows.Forms.Timer();
            close.Interval = 100;
            close.Tick += (s, e) =>
            {
                message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != window);
                if (message != null)
                {
                    close.Stop();
                    message.Close();
                }
            };
            close.Start();
            Find<Button>(window, "btnSearch").PerformClick();
            Assert.NotNull(message);
            Assert.Equal("0  0/0", Label(window));

            // A keyword of only spaces gets the same message.
            message = null;
            // The timer stopped itself after the first message, so it is started again.
            close.Start();
            Find<TextBox>(window, "txtBoxKeyword").Text = "   ";
            Find<Button>(window, "btnSearch").PerformClick();
            Assert.NotNull(message);
            Assert.Equal("0  0/0", Label(window));
        });
    }

    [Fact]
    public void RotateTurnsThePanes()
    {
        InWindow(window =>
        {
            SplitContainer panes = Find<SplitContainer>(window, "splitContainer1");
            Find<Button>(window, "BtnRotate").PerformClick();
            Assert.Equal(Orientation.Horizontal, panes.Orientation);
            Find<Button>(window, "BtnRotate").PerformClick();
            Assert.Equal(Orientation.Vertical, panes.Orientation);
        });
    }

    [Fact]
    public void LoggedInUserAddsAResultToThePersonalDictionary()
    {
        // A new ID on every run, since Add refuses an ID whose user file already exists in the
        // shared data folder.
        string id = "u" + Guid.NewGuid().ToString("N");
        InWindow(window =>
        {
            Search(window, "coffee", "7   1/1      coffee");
            Find<TextBox>(window, "txtId").Text = id;
            Find<TextBox>(window, "txtPasswd").Text = "pw";
            Find<Button>(window, "btnJoin").PerformClick();
            Find<Button>(window, "btnLogin").PerformClick();
            Assert.Equal(id + " 로그인", Find<Label>(window, "lblUser").Text);

            Control view = Find<Control>(window, "m_View");
            // Right-clicking the first result opens the view's menu. The add item is a private
            // field, so it is fetched by reflection and clicked.
            Click(Find<Control>(window, "CtrlFlowList").Controls[0], MouseButtons.Right);
            ToolStripMenuItem add = (ToolStripMenuItem)view.GetType()
                .GetField("개인사전에추가ToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
            add.PerformClick();
        });
        // Read after the window is gone: the dictionary entry holds the whole box text, the
        // English and Korean lines together.
        string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "private", id + ".dic");
        Assert.Equal(new[] { "Yes please, I drink coffee every morning before work. \n네 부탁해요, 저는 매일 아침 커피를 마셔요." },
            new Selralix().GetMyShow(file, true));
    }
}
