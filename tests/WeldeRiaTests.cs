/*
 * Tests the search engine and the parts it is built from against data made on the spot. SearchData
 * builds one indexed talk file and one script file per test class. SearchTests runs Selralix
 * searches, paging, checkpoints, Korean search and block moves over them, and compares the results
 * with lines computed from the same formulas. IndexPartsTests checks the sentence, spill file and
 * page cache pieces directly. PersonalDictionaryTests covers adding, listing, deleting and
 * searching a personal dictionary file.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WeldeRia.App;
using WeldeRia.Dictionary;
using WeldeRia.Indexer;
using WeldeRia.store;
using Xunit;

/// <summary>
/// Talk data: line i is "say [red] [blue] 줄i [사과]", red on even lines, blue every third,
/// 사과 on even lines; Script data: line i is its id in letters, with "door" every fifth.
/// </summary>
public class SearchData
{
    /// <summary>
    /// 6100 lines give 2033 blue lines, 3050 red ones and 1016 with both. That is enough for 21
    /// pages of blue and for pages past 30 of say.
    /// </summary>
    public const int TALKLINES = 6100;
    public readonly string Talk;
    public readonly string Script;

    public SearchData()
    {
        Talk = Make(true, TALKLINES, i => English(i) + " " + Korean(i));
        Script = Make(false, 250, i => ScriptLine(i));
    }

    public static string English(int i)
    {
        return "say" + (i % 2 == 0 ? " red" : "") + (i % 3 == 0 ? " blue" : "");
    }

    public static string Korean(int i)
    {
        return "줄" + i + (i % 2 == 0 ? " 사과" : "");
    }

    public static string ScriptLine(int i)
    {
        return "l" + new string(i.ToString().Select(c => (char)('a' + c - '0')).ToArray()) + (i % 5 == 0 ? " door" : "");
    }

    // As a host makes its data: a text file in the default encoding, and SIndexer.Make run in a
    // folder of its own, since Make writes its scratch file in the current folder.
    public static string Make(bool kor, int lines, Func<int, string> line)
    {
        string dir = TestDir.Make();
        string file = Path.Combine(dir, "data");
        StringBuilder text = new StringBuilder();
        for (int i = 1; i <= lines; i++)
        {
            text.Append(line(i)).Append('\n');
        }
        File.WriteAllBytes(file, Encoding.Default.GetBytes(text.ToString()));
        string cwd = Directory.GetCurrentDirectory();
        // The previous folder is restored afterwards, so later code resolves relative paths as
        // before.
        Directory.SetCurrentDirectory(dir);
        SIndexer indexer = new SIndexer();
        indexer.Make(kor, file);
        indexer.Close();
        Directory.SetCurrentDirectory(cwd);
        return file;
    }
}

public class SearchTests : IClassFixture<SearchData>
{
    readonly SearchData m_data;

    public SearchTests(SearchData data)
    {
        m_data = data;
    }

    static string[] Sentences(Selralix search)
    {
        SDATA data = search.GetSDATA();
        return data._sentence.Take(data._len).ToArray();
    }

    static string[] Translations(Selralix search)
    {
        SDATA data = search.GetSDATA();
        return data._translation.Take(data._tlen).ToArray();
    }

    static string[] Expected(Func<int, string> text, Func<int, bool> holds, int from, int count)
    {
        // Takes the lines from the given start that pass the filter, keeps the first count of them
        // and maps them to their text.
        return Enumerable.Range(from, SearchData.TALKLINES).Where(holds).Take(count).Select(text).ToArray();
    }

    [Fact]
    public void SearchGivesEverySentenceWithItsKoreanLine()
    {
        Selralix search = new Selralix(m_data.Talk);
        search.Search("blue");
        search.GetPageTranslate(1);
        // 2033 hits at 100 a page need 21 pages. The shown sentences end with a space after the
        // last word.
        Assert.Equal(SearchData.TALKLINES / 3, search._count);
        Assert.Equal(21, search._TotalPage);
        Assert.Equal(Expected(i => SearchData.English(i) + " ", i => i % 3 == 0, 1, 100), Sentences(search));
        Assert.Equal(Expected(SearchData.Korean, i => i % 3 == 0, 1, 100), Translations(search));
        search.Close();

        // A word not in the data, and a query with no word at all, find nothing.
        foreach (string query in new[] { "zebra", "", "  " })
        {
            search.Search(query);
            search.GetPageTranslate(1);
            Assert.Equal(0, search._count);
            Assert.Empty(Sentences(search));
            search.Close();
        }
    }

    [Fact]
    public void ASentenceOfAHundredLongWordsIsShownWhole()
    {
        // A hundred ten-letter words make a line of 1099 characters, which must come back whole
        // with a trailing space.
        string words = string.Join(" ", Enumerable.Repeat("alphabetic", 100));
        Selralix search = new Selralix(SearchData.Make(false, 1, i => words));
        search.Search("alphabetic");
        search.GetPageTranslate(1);
        Assert.Equal(new[] { words + " " }, Sentences(search));
        search.Close();
    }

    [Fact]
    public void TwoWordsGiveOnlyTheSentencesHoldingBoth()
    {
        Selralix search = new Selralix(m_data.Talk);
        search.Search("red blue");
        search.GetPageTranslate(1);
        // Only lines divisible by 6 hold both words, 1016 of them in all.
        Assert.Equal(SearchData.TALKLINES / 6, search.RealCount());
        Assert.Equal(Expected(SearchData.Korean, i => i % 6 == 0, 1, 100), Translations(search));
        Assert.All(Sentences(search), s => Assert.Equal("say red blue ", s));
        search.Close();
    }

    [Fact]
    public void PageTwoGoesOnAfterPageOne()
    {
        Selralix search = new Selralix(m_data.Talk);
        search.Search("red");
        search.GetPageTranslate(2);
        Assert.Equal(Expected(SearchData.Korean, i => i % 2 == 0, 201, 100), Translations(search));
        search.Close();
    }

    // S3 keeps the reader's offset every 30 pages, and a new search for the same word starts
    // from the last one before the page asked: past page 30, before or at the furthest page seen.
    [Fact]
    public void PagesPastThirtyStartFromTheirCheckpoint()
    {
        Selralix search = new Selralix(m_data.Talk);
        // Say is on every line, so page p starts at line p*100-99, which is 5901 for page 60.
        // Asking for 60 twice and then 31 makes the later searches start from a saved checkpoint.
        foreach (int page in new int[] { 60, 60, 31 })
        {
            search.Search("say");
            search.GetPageTranslate(page);
            Assert.Equal(SearchData.Korean(page * 100 - 99), Translations(search)[0]);
            search.Close();
        }
    }

    [Fact]
    public void FindCntSentsGivesTheFirstHundredWithThatManyWords()
    {
        Selralix search = new Selralix(m_data.Talk);
        // Only the lines divisible by 6 have three words.
        string[] found = search.FindCntSents(3);
        Assert.Equal(100, found.Length);
        Assert.All(found, s => Assert.Equal("say red blue ", s));
        search.Close();
    }

    [Fact]
    public void KoreanSearchPagesOnAndBack()
    {
        Selralix search = new Selralix(m_data.Talk);
        search.FindSem("사과");
        string[] first = Expected(SearchData.Korean, i => i % 2 == 0, 1, 100);
        Assert.Equal(first, Translations(search));
        Assert.Equal("say red ", Sentences(search)[0]);

        Assert.True(search.Next());
        Assert.Equal(Expected(SearchData.Korean, i => i % 2 == 0, 201, 100), Translations(search));
        Assert.True(search.Pre());
        Assert.Equal(first, Translations(search));
        Assert.False(search.Pre());
        Assert.Empty(Sentences(search));
        search.Close();
    }

    // As the program does it: the search is closed, and the block moves reopen the reader.
    [Fact]
    public void BlocksShowTheLinesAroundAHitInFileOrder()
    {
        Selralix search = new Selralix(m_data.Script);
        search.Search("door");
        search.GetPageTranslate(1);
        search.Close();
        Func<int, int, string[]> lines = (from, to) =>
            Enumerable.Range(from, to - from + 1).Select(i => SearchData.ScriptLine(i) + " ").ToArray();

        search.MoveBegin();
        search.MovePreBlock(2);
        Assert.Equal(lines(10, 15), Sentences(search));
        search.MoveNextBlock();
        Assert.Equal(lines(16, 115), Sentences(search));
        search.MovePreBlock();
        Assert.Equal(lines(1, 16), Sentences(search));
        search.Close();
    }
}

/// <summary>
/// The parts the indexer and the pages are built of, where a run through Selralix can't reach
/// the case.
/// </summary>
public class IndexPartsTests
{
    static DSentence Words(params string[] words)
    {
        DSentence sen = new DSentence();
        foreach (string word in words)
        {
            sen.Add(Encoding.ASCII.GetBytes(word));
        }
        return sen;
    }

    static WSentence Sentence(string word)
    {
        WSentence sen = new WSentence();
        sen.Add(Encoding.ASCII.GetBytes(word), 0, 1, 0, 0, 1);
        return sen;
    }

    [Fact]
    public void ASentenceResetOrCopiedTakesNewTermsCleanly()
    {
        DSentence used = Words("cat");
        used.SetIndex(0, 5);
        used.Reset();
        used.Add(Encoding.ASCII.GetBytes("cat"));
        // After Reset the index bytes must match a fresh sentence, so the earlier SetIndex leaves
        // nothing behind.
        Assert.Equal(Words("cat").GetIndexBytes(), used.GetIndexBytes());

        DSentence copy = new DSentence();
        copy.Copy(Words("cat"));
        copy.Add(Encoding.ASCII.GetBytes("dog"));
        // A copy must take further terms after the copied ones.
        Assert.Equal(Words("cat", "dog").GetBytes(), copy.GetBytes());
    }

    // The spill file is "_tsentence" in the current folder.
    [Fact]
    public void SpillFileStartsAfreshAfterResetAndEndsAtACutRecord()
    {
        string cwd = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(TestDir.Make());
        try
        {
            GSentence gsen = new GSentence(10);
            // 21 sentences with room for 10 in memory spill to the file. After Reset, the new run
            // must not read back the old records.
            for (int i = 0; i < 21; i++) gsen.Add(Words("old"));
            gsen.Reset();
            for (int i = 0; i < 21; i++) gsen.Add(Words("new"));
            gsen.Submit();
            Assert.True(gsen.GetReadBuf());
            // The read gives 20 records, and the first comes from the new run.
            Assert.Equal(20UL, gsen._mrlen);
            Assert.Equal(Words("new").GetBytes(), gsen.GetDSen().GetBytes());
            gsen.RClose();

            // One whole record, then one cut inside its term.
            File.WriteAllBytes("_tsentence", new byte[] { 1, 1, (byte)'a', 1, 3, (byte)'b' });
            gsen = new GSentence(10);
            // Runs on a task with a 10-second limit, so a read that never ends on the cut record
            // fails the test instead of hanging it; only the whole record counts.
            Task<bool> read = Task.Run(() => gsen.GetReadBuf());
            Assert.True(read.Wait(10000));
            Assert.Equal(1UL, gsen._mrlen);
            gsen.RClose();
        }
        finally
        {
            Directory.SetCurrentDirectory(cwd);
        }
    }

    [Fact]
    public void APageTakenFromTheCacheLeavesNoStaleNeighbour()
    {
        Page page = new Page(300, 100);
        // Page 2 is put first and then page 1; taking either back must not bring along a neighbour
        // left over from the other put.
        page.PutWSen(new[] { Sentence("two") }, 1, 1, 2);
        page.PutWSen(new[] { Sentence("one") }, 1, 1, 1);
        Assert.True(page.IsPage(2));
        Assert.Null(page.GetNextData());
        Assert.True(page.IsPage(1));
        Assert.Null(page.GetPreData());
    }
}

public class PersonalDictionaryTests
{
    static string NewDictionary(params string[] texts)
    {
        string file = Path.Combine(TestDir.Make(), "my.dic");
        Selralix dic = new Selralix();
        foreach (string text in texts)
        {
            dic.MyAdd(file, text);
        }
        return file;
    }

    [Fact]
    public void GetMyShowListsAHundredAtATime()
    {
        // 150 texts of varying length. GetMyShow with true starts from the beginning and gives up
        // to 100, the next call continues from there, and null follows the last one.
        string[] texts = Enumerable.Range(0, 150).Select(i => new string('x', i % 7 + 1) + i).ToArray();
        string file = NewDictionary(texts);
        Selralix dic = new Selralix();
        Assert.Equal(texts.Take(100), dic.GetMyShow(file, true));
        Assert.Equal(texts.Skip(100), dic.GetMyShow(file));
        Assert.Null(dic.GetMyShow(file));
    }

    [Fact]
    public void MyDelMarksTheFirstByteOfTheRecordItFinds()
    {
        string file = NewDictionary("apple pie", "go", "banana split", "cherry", "apple tart");
        Selralix dic = new Selralix();
        dic.MyDel(file, "cherry");
        dic.MyDel(file, "apple tart");
        // A delete overwrites only the first byte of the matching record with a zero character, so
        // the record stays in the file and in the listing.
        Assert.Equal(new[] { "apple pie", "go", "banana split", "\0herry", "\0pple tart" }, dic.GetMyShow(file, true));
    }

    [Fact]
    public void MySearchFindsTheLiveRecordsHoldingTheQuery()
    {
        string file = NewDictionary("apple pie", "go", "pineapple", "apple tart", "grape");
        Selralix dic = new Selralix();
        dic.MyDel(file, "apple tart");
        // The deleted record is skipped; pineapple counts because it holds the query inside it.
        dic.MySearch(file, "apple");
        Assert.Equal(new[] { "apple pie", "pineapple" }, dic.GetMyData());
    }
}
