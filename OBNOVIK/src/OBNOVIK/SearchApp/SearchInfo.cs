/*
 * Keeps a search session's query settings and page counters in public fields, and owns two
 * Selralix readers built from file names under getRootScriptPath. GetTalk and GetScript open a
 * reader once and return the same object on later calls. CloseTalk and CloseScript close the
 * reader and forget it, so a later Get opens a new one, while InitTalk and InitScript always close
 * and reopen.
 */
using System;

using WeldeRia.App;
using AppManager;

namespace OBNOVIK.SearchApp
{
    /// <summary>
    /// Holds one search session's query state and the Selralix readers for the talk and script data
    /// files, opened on first use.
    /// </summary>
    class SearchInfo
    {
        private const string TALKFILE = "Trans.sdc";
        private const string SCRIPTFILE = "Script.sdc";

        public String m_keyword;
        public Byte m_type;
        public Byte m_kind;
        public int m_page;
        public int m_TotalPage;

        public int m_len;
        public int m_cnt;
        public bool m_mult;
        public bool m_Replay;

        public int m_select;
        public Int32 m_block;

        public ResultSearch m_SearchReport;
        public String [] m_sentence;
        public String [] m_translation;

        private Selralix m_TlkSearch;
        private Selralix m_ScrSearch;
        private ObnoVik m_ObnoVik;

        

        /// <summary>
        /// m_keyword stays null until SetQueryInfo runs, and both readers stay null until a Get or
        /// Init call opens them.
        /// </summary>
        public SearchInfo(ResultSearch retView, ObnoVik app)
        {
            m_page = 0;
            m_SearchReport = retView;
            m_block = 0;
            m_TlkSearch = null;
            m_ScrSearch = null;
            m_sentence = null;
            m_translation = null;
            m_Replay = false;

         
            m_TotalPage = 0;
            m_cnt = 0;
            m_len = 0;
            m_type = 0;
            m_kind = 0;
            m_mult = false;
            m_select = 0;
            m_ObnoVik = app;
        }

        /// <summary>
        /// Trimming first means only an inner space makes the query multi-word: " red fox " becomes
        /// "red fox", IndexOf gives 3, so m_mult is true, while "fox " leaves it false. A null
        /// keyword throws at Trim.
        /// </summary>
        public void SetQueryInfo(String keyword)
        {
            m_mult = false;
            m_keyword = keyword.Trim();
            int i = m_keyword.IndexOf(' ');
            if (i > -1) m_mult = true;
        }

        public Selralix GetTalk()
        {
            String path = getRootScriptPath();

            if (m_TlkSearch == null)
                m_TlkSearch = new Selralix(path + TALKFILE);

            return m_TlkSearch;
        }
        public void ChangeKind(Byte kind)
        {
            m_kind = kind;
        }
        public void ChangeType(Byte type)
        {
            m_type = type;
        }
        public Selralix GetScript()
        {
            String path = getRootScriptPath();

            if (m_ScrSearch == null)
                m_ScrSearch = new Selralix(path + SCRIPTFILE);

            return m_ScrSearch;
        }

        public void CloseTalk()
        {
            if (m_TlkSearch != null)
                m_TlkSearch.Close();

            // Clearing the field after closing lets the next GetTalk open a new reader instead of
            // returning the closed one.
            m_TlkSearch = null;
        }

        public void CloseScript()
        {
            if (m_ScrSearch != null)
                m_ScrSearch.Close();

            m_ScrSearch = null;
        }

        public void InitTalk()
        {
            string path = getRootScriptPath();
           
            // Closes any current reader before replacing it, so the old one is not left open.
            CloseTalk();
            this.m_TlkSearch = new Selralix(path + TALKFILE);
        }

        public void CloseSearch()
        {
            CloseScript();
            CloseTalk();
        }

        public void InitScript()
        {
            string path = getRootScriptPath();

            CloseScript();      
            this.m_ScrSearch = new Selralix(path + SCRIPTFILE);
        }

        public void InitSearch()
        {
            InitTalk();
            InitScript();
        }

        public void SetPage(int page)
        {
            m_page = page;
        }

        public string getRootScriptPath()
        {
            string path = m_ObnoVik.GetPath();
            // The separator is added only for a non-empty base, so "base" gives
            // "base\data\sdData\" and an empty base gives the relative "data\sdData\".
            if (path.Length > 0)
                path += "\\";
            path += "data\\sdData\\";
            return path;
        }
    }
}
