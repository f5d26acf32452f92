/*
 * Runs a query over a sentence indexer and turns the hits into numbered pages. InitDevice copies
 * the parsed query, builds a Page and an SBlock, and starts the indexer's scan. CmdQuery then
 * steps the indexer one page at a time up to the requested page and loads that page's sentences
 * into Page and SBlock. Every PTERM pages it saves the scan position, so later requests need not
 * start again from the beginning. FindSem, FindCntSents, Pre and Next use the indexer directly,
 * without pages.
 */
using WeldeRia.UnitStream;
using WeldeRia.Dictionary;
using WeldeRia.Indexer;
using WeldeRia.Analy;

namespace WeldeRia.store
{   
    public class S3
    {   //SIMPLE SEARCH SYSTEM

        //private
        const int PSIZE = 5000;
        /// <summary>
        /// Sets the pages per checkpoint: _point[j] holds the scan position after page (j+1)*30,
        /// and PSIZE bounds how many checkpoints are kept.
        /// </summary>
        const int PTERM = 30;

        int _count;
        int _index;
        byte _group;
        RIndexer _rindex;
        string _filename;
        
        int _list;
        Page _page;

        /// <summary>
        /// This is the page number the next scan step produces.
        /// </summary>
        int _run;
        
        SBlock _sblock;

        WSentence[] _rsents;

        int _rlen;

        int[] _point;
        /// <summary>
        /// This is the highest page whose position has been saved, or 0 when none has been.
        /// </summary>
        int _maxp;

        string _str;
        
        bool _mult;
        int[] _mindex;
        byte[] _mgroup;

        public S3()
        {
            _run = 1;
            _str = "";
            _point = new int[PSIZE];
        }

        public void InitPoint(string str)
        {
            // Checkpoints belong to one query string: a new string clears them, and the same
            // string keeps them.
            if(str != _str)
            {
                _str = str;
                _run = 1;
                for(int i=0;i<PSIZE;i++)
                {
                    _point[i] = 0;
                }
                _maxp = 0;
            }

        }

        public void InitDevice(RIndexer rindex, Query query, string filename)
        {
            // This overload fixes the page size at 100 and gives MParsingSen no count.
            SetCFG(query,rindex,filename,100);

            if(_mult)
            {
                _rindex.MParsingSen(_mindex,_mgroup);
            }
            else
            {
                _rindex.ParsingSen(_index,100,_group);
            }
        
            string str = query.GetStr();

            InitPoint(str);
        }

        public void InitDevice(RIndexer rindex, Query query, string filename, int count)
        {
            SetCFG(query,rindex,filename,count);

            if(_mult)
            {
                _rindex.MParsingSen(_mindex, count, _mgroup);
            }
            else
            {
                _rindex.ParsingSen(_index,count,_group);
            }

            InitPoint(query.GetStr());
        }
        
        /// <summary>
        /// Chooses where the scan starts. Example: page 75 with _maxp 90 gives _run 60, resumes
        /// from _point[1], the position after page 60, and _run becomes 61.
        /// </summary>
        public void BeginCmd(int page)
        {
            int point;

            if(page <= _maxp && page > PTERM)
            {
                // The last checkpoint before the page: page - 1 rounded down to a multiple of PTERM.
                _run = ((page - 1) / PTERM)*PTERM;
                point =_point[_run/PTERM-1];
                _run ++;
            }
            else if(page <= PTERM)
            {
                // Pages 1 to 30 have no earlier checkpoint, so the scan starts at position 0.
                point = 0;
                _run = 1;
            }
            else if(_maxp > 0)
            {
                // Past the last checkpoint, the scan resumes after page _maxp. For example, page
                // 100 with _maxp 60 uses _point[1] and starts at page 61.
                point = _point[_maxp/PTERM-1];
                _run = _maxp+1;
            }
            else
            {
                point = 0;
                _run = 1;
            }
            _rindex.BeginSearch(point);
        }

        public void CmdQuery(int page)
        {
            // A page that Page already holds is served without scanning.
            if(_page.IsPage(page))
            {
                return;
            }
            BeginCmd(page);

            while(_run <= page)
            {
                // Nothing is scanned when _index is -1 or lower, such as the -1 Query.Parsing
                // leaves for an empty query.
                if(_index <= -1)
                {    
                    break;
                }

                if(_mult)
                {
                    _rindex.InitMSen();
                }
                else
                {
                    _rindex.InitSen();
                }
                
                // Only the requested page loads sentences; earlier pages just move the scan
                // forward. An empty page leaves Page and SBlock as they were.
                if(_run == page && _rindex._wlen > 0)
                {
                    _rindex.SetSen(_filename);

                    WSentence[] wsents;
                    
                    wsents = _rindex.GetWSen();
                    _page.PutWSen(wsents,_rindex._wlen, _rindex._rcount, page);
                    wsents = _page.GetWSen();
                    
                    _rsents = wsents;
                    _rlen = _rindex._wlen;
                    SetBlock(wsents,_rindex._wlen);
                }
                
                // For example, after page 60 the position goes into _point[1], so a later request
                // for page 61 to 90 can resume there.
                if(_run % PTERM == 0 && _run >= PTERM)
                {
                    _point[_run/PTERM -1] = _rindex.GetPoint();
                    _maxp = (_run > _maxp ? _run : _maxp);
                }
                _run++;
            }
        }

        public int RealCount()
        {
            return _rindex.RealCount();
        }
        
        public void SetBlock(WSentence[] wsents, int wlen)
        {
            _sblock.SetBlock(wsents,wlen,_rindex,_filename);
        }

        public void Translate(string filename)
        {
            _rindex.Translate(filename, _page.GetWSen(),_page.GetLen());
        }

        public Page GetPage()
        {
            _page.ResetSeek();
            return _page;
        }

        public void Close()
        {
            if(_rindex != null)
            {
                _rindex.Close();
            }
        }

        public SBlock GetBlock()
        {
            return _sblock;
        }

        void SetCFG(Query query, RIndexer rindex, string filename, int list)
        {
            _count = query._count;
            _group = query._group;
            _index = query._index;
            _mgroup = query._mgroup;

            _rindex = rindex;
            _filename = filename;
            
            _mult = query._mult;
            _mindex = query._mindex;

            _list   = list;
            // Each setup makes a new Page and SBlock, so pages cached for an earlier query are
            // gone.
            _page   = new Page(_count,list);
            _sblock = new SBlock();
        }

        public int GetTotalPage()
        {
            return _page._TotalPage;
        }

        public WSentence[] FindCntSents(string filename, RIndexer rindex, int wcnt)
        {
            // The query is not parsed here; the indexer is set up with zeros, and it becomes the
            // one that Close, Next and Pre use.
            rindex.ParsingSen(0,0);
            rindex.FindCntSents(wcnt);
            rindex.SetSen(filename +".index");
            WSentence[] wsents = rindex.GetWSen();
            _rindex = rindex;

            return wsents;
        }

        public WSentence[] FindSem(string filename, RIndexer rindex, string str)
        {
            rindex.ParsingSen(0,0);
            rindex.ResetCurBuf();
            int[] spoint = rindex.GetSemIndex(filename,str);
            rindex.SelSents(spoint);
            rindex.SetSen(filename +".index");
            WSentence[] wsents;
            wsents =rindex.GetWSen();
            _rindex = rindex;
            _filename  = filename;
            // The filename and string are kept so that Next can fetch the following batch for the
            // same string.
            _str = str;
            
            return wsents;
        }

        public WSentence[] Pre()
        {
            // Pre steps the indexer back first and then loads like Next; it returns null when it
            // cannot step back.
            if(!_rindex.SetPreSem())
            {
                return null;
            }
            
            return Next();
        }

        public WSentence[] Next()
        {
            WSentence[] wsents;
            int[] spoint = _rindex.GetSemIndex(_filename,_str);
            _rindex.SelSents(spoint);
            _rindex.SetSen(_filename +".index");
            wsents =_rindex.GetWSen();
             
            // Returns null rather than an empty array when no sentence was found.
            if(_rindex._wlen > 0)
            {
                return wsents;
            }
            return null;
        }

        public void ResetSearch()
        {
            _rindex.BeginSearch(0);
        }

        public int GetWLen()
        {
            return _rindex._wlen;
        }
    }

    
}
