using System;
using WeldeRia.App;
using WeldeRia.Indexer;

/// <summary>
/// Does the host's part: builds the index of a text file, then searches it for a word.
/// Usage: Example.exe file word [kor]; kor when the lines are "English sentence 한국어 문장".
/// </summary>
class Example
{
    static void Main(string[] args)
    {
        string file = args[0];
        bool kor = args.Length > 2 && args[2] == "kor";

        SIndexer indexer = new SIndexer();
        indexer.Make(kor, file);
        indexer.Close();

        Selralix search = new Selralix(file);
        search.Search(args[1]);
        search.GetPageTranslate(1);
        SDATA data = search.GetSDATA();
        Console.WriteLine("count: " + search._count);
        for (int i = 0; i < data._len; i++)
        {
            Console.WriteLine(data._sentence[i]);
            if (data._translation[i] != "")
            {
                Console.WriteLine("    " + data._translation[i]);
            }
        }
        search.Close();
    }
}
