/*
 * Keeps up to three pages of WSentence lists in memory, the current page and its neighbours below
 * and above, so moving one page back or forward can reuse a page already loaded. IsPage is asked
 * first; when it returns false, the caller loads the page with PutWSen. PutWSen files the old
 * current page as previous or next according to its page number. The Get methods read through the
 * held PageListData, and ResetSeek rewinds all of them.
 */
using WeldeRia.Dictionary;
namespace WeldeRia.store
{
    public class Page
    {
        private int[] _cache;
        private PageListData _preData;
        private PageListData _nextData;
        private PageListData _curData;

        public int _TotalPage;
        public int _Total;
        public Page(int total,int list)
        {
            _Total = total;
            _cache = new int[100];
            // Rounds up: total 250 and list 100 give 2, then 3 for the remainder of 50. A list of
            // 0 throws DivideByZeroException.
            _TotalPage = total / list;
            _TotalPage = (total % list > 0) ? _TotalPage + 1 : _TotalPage;
        }

        public void PutWSen(WSentence[] wsen, int len, int count, int page)
        {

            // The old current page moves to the side that matches its number; if its number equals
            // the new page's, it is simply replaced.
            if (_curData != null)
            {
                if(_curData._page > page)
                {
                    this._nextData = _curData;
                }
                else if(_curData._page < page)
                {
                    this._preData = _curData;
                }
            }
            _curData = new PageListData(len,page);
            // Only the first len entries of wsen are stored.
            for (int n = 0; n < len; n++)
            {
                this._curData.Add(wsen[n]);
            }

            // Moves a kept neighbour that now sits on the wrong side of the new page. With current
            // 5 and previous 4, loading 3 first sets next to 5; this step then moves 4 to next and
            // clears previous, leaving 3 with next 4. Loading 7 with current 5 and next 6 likewise
            // ends with previous 6.
            if (this._preData != null && this._preData._page > page)
            {
                this._nextData = this._preData;
                this._preData = null;
            }
            else if (this._nextData != null && this._nextData._page < page)
            {
                this._preData = this._nextData;
                this._nextData = null;
            }

        }

        public void ResetSeek()
        {
            if (this._curData != null)
            {
                this._curData.SeekReset();
            }
            if (this._preData != null)
            {
                this._preData.SeekReset();
            }
            if (this._nextData != null)
            {
                this._nextData.SeekReset();
            }
        }

        /// <summary>
        /// Turns a cached neighbour into the current page and keeps the old current as the other
        /// neighbour; the page beyond it is not held. False means the caller must load the page
        /// with PutWSen.
        /// </summary>
        public bool IsPage(int page)
        {
            if (this._curData != null)
            {
                if (this._curData._page == page)
                {
                    return true;
                }
            }
            if (this._nextData != null)
            {
                if (this._nextData._page == page)
                {
                    PageListData t_pData = this._curData;
                    this._curData = this._nextData;
                    this._preData = t_pData;
                    this._nextData = null;
                    return true;
                }
            }
            if (this._preData != null)
            {
                if (this._preData._page == page)
                {
                    PageListData t_pData = this._curData;
                    this._curData = this._preData;
                    this._nextData = t_pData;
                    this._preData = null;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each getter returns null when its slot holds no page.
        /// </summary>
        public WSentence GetCurData()
        {
            if (this._curData != null)
            {
                return _curData.Get();
            }
            return null;
        }
        
        public WSentence GetPreData()
        {
            if (_preData != null)
            {
                return _preData.Get();
            }
            return null;
        }

        public WSentence GetNextData()
        {
            if (_nextData != null)
            {
                return _nextData.Get();
            }
            return null;
        }
        public WSentence[] GetWSen()
        {
            if (_curData == null)
                return null;
            return _curData.Gets();
        }

        /// <summary>
        /// Returns 0 when no page has been loaded yet.
        /// </summary>
        public int GetLen()
        {
            if (this._curData == null)
            {
                return 0;
            }
            return this._curData.GetLen();
        }
    }
}
