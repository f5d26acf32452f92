using OBNOVIK.SearchApp;

namespace OBNOVIK.ArgUtil
{
    /// <summary>
    /// Sends the clicks to SearchRun: kind 0 is a page of the page bar, 1 a result box, 2 Next
    /// and 3 Pre of the script block.
    /// </summary>
    public class SearchCmd : ICmd
    {
        private SearchRun m_SearchRun;
        private int m_kind;

        public SearchCmd(SearchRun searchrun)
        {
            m_SearchRun = searchrun;
            m_kind = 0;
        }

        public void SetKind(int kind)
        {
            m_kind = kind;
        }

        public void Run()
        {
            Run(0);
        }

        public void Run(int value)
        {
            switch (m_kind)
            {
                case 0: m_SearchRun.ReSearching(value); break;
                case 1: m_SearchRun.InitBlock(value); break;
                case 2: m_SearchRun.NextBlock(); break;
                case 3: m_SearchRun.PreBlock(); break;
            }
        }
    }
}
