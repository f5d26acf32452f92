/*
 * Holds copies of sentences for one page, up to a fixed number, with a read cursor. Add copies
 * each sentence and drops any past the capacity. Get returns the copies in order, then null.
 */
using WeldeRia.Dictionary;

namespace WeldeRia.store
{
    public class PageListData
    {
        WSentence[] _wsens;
        int _size;
        int _len;
        int _pos;
        public int _page;
        
        public PageListData(int size, int page)
        {
            _size = size;
            _wsens= new WSentence[size];
            _page = page;
        }
        
        public void SetPage(int page)
        {
            _page = page;
        }

        public int GetLen()
        {
            return _len;
        }
        
        public void Add(WSentence wsen)
        {
            if(_len < _size)
            {
                _wsens[_len] = new WSentence(wsen._len);
                _wsens[_len].Copy(wsen);
                _len ++;
            }
        }
        
        public void Reset()
        {
            AddReset();
            SeekReset();
        }
        
        /// <summary>
        /// Old copies stay in the array, and the next calls to Add overwrite them.
        /// </summary>
        public void AddReset()
        {
            _len = 0;
        }

        public void SeekReset()
        {
            _pos = 0;
        }
        
        public void Copy(PageListData pdata)
        {
        
        }

        public WSentence Get()
        {
            if(_pos < _len)
            {
                _pos++;
                return _wsens[_pos-1];
            }
            return null;
        }

        /// <summary>
        /// Returns the whole array, so slots from GetLen on may be null or hold sentences from
        /// before a reset.
        /// </summary>
        public WSentence[] Gets()
        {
            return _wsens;
        }
    }
}
