/*
 * Keeps one page of result sentences and, for each of the first 100 of them, the sentences around
 * it in the file. SetBlock stores the page as the head. GetBlock builds, on first use, an SPart
 * with the sentences before and after one sentence. MoveNext and MovePre make those neighbours the
 * current set, and MoveBegin goes back to the head.
 */
using System;
using WeldeRia.Dictionary;
using WeldeRia.Indexer;
using WeldeRia.UnitStream;


namespace WeldeRia.store
{
    public class SBlock
    {
        public WSentence[] _wsents;
        public int  _wlen;
        SPart[] _parts;
        private string _filename;
        RIndexer _rindex;

        /// <summary>
        /// This is the page given to SetBlock, kept so that MoveBegin can return to it after moves.
        /// </summary>
        WSentence[] _head;
        WSentence[] _PreSents;
        WSentence[] _NextSents;

        int _PreLen;
        int _NextLen;
        int _HeadLen;

        int BLOCKSIZE = 100;

        public SBlock()
        {
            _parts = new SPart[BLOCKSIZE];
            Clear();
        }

        public void Clear()
        {
            for(int i=0;i<BLOCKSIZE;i++)
            {
                _parts[i] = null;
            }
            _rindex = null;
            _wlen  = 0;
        }

        public void SetBlock(WSentence[] wsens, int wlen, RIndexer rindex, string filename)
        {
            Clear();
            // An empty page leaves _wlen at 0 and no indexer, while the previous head and
            // sentences stay in place.
            if(wlen == 0)
            {
                return;
            }
            _wsents = wsens;
            _head = wsens;
            _wlen  = wlen;
            _HeadLen = wlen;
            
            _rindex = rindex;
            _filename = filename;
        }

        void GetData(int indicate)
        {
            // Only the first BLOCKSIZE sentences can get a part; for the others, the method
            // returns without building one.
            if(indicate >= BLOCKSIZE)
            {
                return;
            }
            _parts[indicate] = new SPart();
            
            _rindex.CheckOpen();
            WSentence[] _wsents1;
            
            Console.WriteLine("point:"+_wsents[indicate]._point+", "+_wsents[indicate]._prepoint);
           
            // The sentences before this one are found from its previous position, its own position
            // and its sentence number.
            _rindex.SeekSents(_wsents[indicate]._prepoint,_wsents[indicate]._point,_wsents[indicate]._sentence);
           
            
            _rindex.SetSen(_filename);
            _wsents1 = _rindex.GetWSen();
            
            _PreLen  = _rindex._wlen;
            
            // SPart copies the indexer's sentences, so the next SetSen and GetWSen do not change
            // them.
            _parts[indicate].SetPreSent(_wsents1,_PreLen);
            _PreSents = _parts[indicate].GetPreBlock();
            
            // Asks for up to 100 sentences from this one's position onward, matching SPart's 100
            // slots.
            _rindex.SeekLineSents(_wsents[indicate]._point, _wsents[indicate]._sentence,100);
            _rindex.SetSen(_filename);
            _wsents1 = _rindex.GetWSen();
          
            _NextLen  = _rindex._wlen;
            _parts[indicate].SetNextSent(_wsents1,_NextLen);
            _NextSents = _parts[indicate].GetNextBlock();
        }

        public void MoveNext(int indicate)
        {
            Console.WriteLine("Next:");
            GetData(indicate);
            
            _rindex.SetPointSent(_NextSents, _NextLen);
            _wlen = _NextLen;
            _wsents = _NextSents;
            _PreSents = null;
            _NextSents = null;
            _PreLen = 0;
            _NextLen = 0;
            
            // The parts were built for the old sentence numbers, so all of them are dropped once
            // the current set changes.
            for(int i=0;i<BLOCKSIZE;i++)
            {
                _parts[i] = null;
            }
        }
    
        public void MoveBegin()
        {
            _wsents = _head;
            _wlen = _HeadLen;
            _PreLen = 0;
            _NextLen = 0;
            _PreSents = null;
            _NextSents = null;
            
            for(int i=0;i<BLOCKSIZE;i++)
            {
                _parts[i] = null;
            }
        }

        public void MovePre(int indicate)
        {
            Console.WriteLine("Pre:");
            GetData(indicate);

            _rindex.SetPointSent(_PreSents, _PreLen);
            _wlen = _PreLen;
            _wsents = _PreSents;
            _PreSents = null;
            _NextSents = null;
            _PreLen = 0;
            _NextLen = 0;

            for(int i=0;i<BLOCKSIZE;i++)
            {
                _parts[i] = null;
            }
        }

        public SPart GetBlock(int indicate)
        {
            if(_parts[indicate] == null)
            {
                GetData(indicate);
            }
            return _parts[indicate];
        }
    }
}
