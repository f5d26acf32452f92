using System;
using System.Text;
using WeldeRia.UnitStream;
using WeldeRia.Indexer;
using WeldeRia.store;

namespace WeldeRia.Analy
{
    /// <summary>
    /// Turns a query string into group numbers and term indexes; a space makes it a multi-word
    /// query.
    /// </summary>
    public class Query
    {
        string _query;
        public int _index;
        public int[] _mindex;
        public int _count;
        public byte _group;

        string[] _mquery;
        public byte[] _mgroup;
        public bool _mult;

        public Query(string query)
        {
            _query = query;
        }

        public Query()
        {
            _query = "";
        }

        public void Parsing(RIndexer rindex)
        {
            Parsing(rindex, _query);
        }

        public void Parsing(RIndexer rindex, string query)
        {
            _mult =false;

            // Lowercased so that the group, the first letter minus 96, runs 1 to 26 for 'a' to
            // 'z'; trimmed so that a query of only spaces is an empty one.
            query = query.Trim().ToLower();

            _query = query;
            if(query.IndexOf(' ') > -1)
            {
                // Spaces side by side or at either end make no word, so each word has a [0].
                _mquery = query.Split(new char[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                _mult = true;
                _mgroup = new byte[_mquery.Length];
                byte[][] mque = new byte[_mquery.Length][];
                for(int i=0;i<_mquery.Length;i++)
                {
                    mque[i] = System.Text.Encoding.ASCII.GetBytes(_mquery[i]);
                    _mgroup[i] = (byte)(_mquery[i][0] -96);
                }
                _mindex = rindex.GetMIndex(mque, _mquery.Length);
            }
            else
            {
                _mquery = null;
                _mgroup = null;
                // An empty query has no first byte and finds nothing.
                byte[] que = System.Text.Encoding.ASCII.GetBytes(query);
                _index = -1;
                _count = 0;
                if(que.Length > 0)
                {
                    _group = (byte)(que[0] -96);
                    _index = rindex.GetIndex(que);
                }
            }
            _count = rindex._count;
        }

        public string GetStr()
        {
            return _query;
        }
    }
}
