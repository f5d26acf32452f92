/*
 * Runs a search through S3 on a pair of files, base.index and base.sen. Search parses the query
 * against the .index indexer and closes it, then opens the .sen indexer and gives it to S3, with
 * base.index as the file sentences are loaded from. GetPage, GetBlock, Pre and Next then read
 * results from the same S3. FindSem and FindCntSents instead give S3 a new .sen indexer.
 */
using WeldeRia.store;
using WeldeRia.Indexer;
using WeldeRia.Analy;
using WeldeRia.Dictionary;

namespace WeldeRia.Searcher
{
    public class SSearcher
    {   
        string _filename;
        S3 _s3;
        public int _count;
        public int _page;
        string _str;
        
        public SSearcher(string filename)
        {
            _filename  = filename;
            _s3 = new S3();
        }

        public void Search(SIndexer sindex, Query query)
        {
            Search(sindex, query, null);
        }

        public void ChgDevice(string name)
        {
            // Only later calls use the new name; results already held by S3 keep the old files.
            _filename = name;
        }
        
        public void Search(SIndexer sindex, Query query, string str)
        {   
            RIndexer rindex = sindex.NewRIndex(_filename+ ".index");
           
            // A given string replaces the query's own text before parsing.
            if(str != null)
                 query.Parsing(rindex,str);
            else
                query.Parsing(rindex); 
   
            rindex.Close();
            rindex = sindex.NewRIndex(_filename+ ".sen");
            _s3.InitDevice(rindex,query, _filename + ".index");
            // _count comes from the .index indexer through Query.Parsing, and the page total comes
            // from the Page that S3 built with it.
            _count = query._count;
            _page  = _s3.GetTotalPage();
            _str = query.GetStr();
        }

        public Page GetPage(int page)
        {
            _s3.CmdQuery(page);
            return _s3.GetPage();
        }

        public int RealCount()
        {
            return _s3.RealCount();
        }
        
        /// <summary>
        /// The page is loaded first, then translated using the base name, not base.index.
        /// </summary>
        public Page GetPageTranslate(int page)
        {
            _s3.CmdQuery(page);
            _s3.Translate(_filename);
            return _s3.GetPage();
        }

        public WSentence[] FindSem(SIndexer sindex, string str)
        {
            RIndexer rindex = sindex.NewRIndex(_filename+ ".sen");
            return _s3.FindSem(_filename,rindex,str);
        }

        public WSentence[] Pre()
        {
            return _s3.Pre();
        }

        public WSentence[] Next()
        {   
            return _s3.Next();
        }

        public SBlock GetBlock()
        {
            return _s3.GetBlock();
        }
        
        public WSentence[] FindCntSents(SIndexer sindex, int wcnt)
        {
            RIndexer rindex = sindex.NewRIndex(_filename+ ".index");
            rindex.Close();
            rindex = sindex.NewRIndex(_filename+ ".sen");
            return _s3.FindCntSents(_filename, rindex, wcnt);
        }
        
        public int GetWLen()
        {
            return _s3.GetWLen();
        }

        public void Close()
        {
            if(_s3 != null)
            {
                _s3.Close();
            }
        }
    }
}
