using System;
using System.ComponentModel;
using System.Windows.Forms;

using AppManager;
using WeldeRia.App;
using UI.Util;

using View = SearchView.board.View;
using BoardPage = SearchView.board.BoardPage;

namespace OBNOVIK.SearchApp
{
    /// <summary>
    /// Does SearchRun's work in the background: it is itself the job of a keyword search, as
    /// SearchBlock is of a block move, and every job goes through the one WorkerManager.
    /// </summary>
    class SearchMain : WorkerApp.WorkUnit
    {
        private BackgroundWorker m_work;
        private ResultSearch m_ResultSearch;
        private SearchInfo m_SearchInfo;
        private WorkerApp.WorkerManager m_WorkerManager;
        private SearchBlock m_SearchBlock;

        // 영어로 찾은 스크립트 결과에만 블록이 있습니다.
        private bool m_BlockOn;

        public SearchMain(ref BoardPage ctrlpage, ref View ctrlview, ref ProgressBar progress, ref Label label, ref ObnoVik app)
        {
            m_work = new BackgroundWorker();
            m_work.WorkerReportsProgress = true;
            m_work.DoWork += new DoWorkEventHandler(DoWork);
            m_work.ProgressChanged += new ProgressChangedEventHandler(ProgressWork);
            m_work.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompletedWork);

            m_ResultSearch = new ResultSearch(ref ctrlpage, ref ctrlview, ref progress, ref label);
            m_SearchInfo = new SearchInfo(m_ResultSearch, app);
            m_WorkerManager = new WorkerApp.WorkerManager();
            m_SearchBlock = new SearchBlock();
            m_SearchBlock.ConnectArg(m_SearchInfo);
            m_BlockOn = false;
        }

        public void Searching(string keyword)
        {
            if (m_WorkerManager.IsBusy()) return;
            m_SearchInfo.SetQueryInfo(keyword);
            ReSearch(1);
        }

        public void ReSearch(int page)
        {
            // 작업 중에는 SearchInfo 를 바꾸지 않고 새 작업도 받지 않습니다.
            if (m_WorkerManager.IsBusy()) return;
            m_SearchInfo.SetPage(page);
            RunWork(this);
        }

        public void ChangeType(Byte type)
        {
            m_SearchInfo.ChangeType(type);
        }

        public void ChangeKind(Byte kind)
        {
            m_SearchInfo.ChangeKind(kind);
        }

        public void InitBlock(int select)
        {
            // 결과가 든 칸만 그 둘레의 블록을 보여줍니다.
            if (select >= m_SearchInfo.m_len || !CanBlock()) return;
            m_SearchInfo.m_select = select;
            m_SearchInfo.m_block = 1;
            RunWork(m_SearchBlock);
        }

        public void NextBlock()
        {
            if (!CanBlock()) return;
            m_SearchInfo.m_block = 2;
            RunWork(m_SearchBlock);
        }

        public void PreBlock()
        {
            if (!CanBlock()) return;
            m_SearchInfo.m_block = 3;
            RunWork(m_SearchBlock);
        }

        private bool CanBlock()
        {
            return m_BlockOn && !m_WorkerManager.IsBusy();
        }

        private void RunWork(WorkerApp.WorkUnit unit)
        {
            m_WorkerManager.ConnectWork(unit);
            m_WorkerManager.Async(m_SearchInfo);
            m_WorkerManager.Run();
        }

        public override void DoWork(object sender, DoWorkEventArgs e)
        {
            SearchInfo info = (SearchInfo)e.Argument;
            m_work.ReportProgress(10);

            // type 0 은 대화(Talk), 1 은 스크립트(Script) 입니다.
            Selralix search = (info.m_type == 1) ? info.GetScript() : info.GetTalk();

            if (CommonUtil.IsKorFromString(info.m_keyword))
            {
                // 한글은 번역 줄에서 찾습니다. 전체 수를 알 수 없어 쪽은 처음부터 넘겨 가고,
                // 그 쪽에 든 만큼을 그 쪽까지의 결과로 알립니다.
                search.FindSem(info.m_keyword);
                for (int i = 1; i < info.m_page && search.Next(); i++)
                {
                }
                info.m_cnt = search.GetSDATA().GetLen();
                info.m_TotalPage = info.m_page;
            }
            else
            {
                search.Search(info.m_keyword);
                search.GetPageTranslate(info.m_page);
                if (info.m_mult)
                {
                    // 여러 단어의 _count 는 가장 드문 단어의 수일 뿐이라 실제 수를 셉니다.
                    info.m_cnt = search.RealCount();
                    info.m_TotalPage = (info.m_cnt + 99) / 100;
                }
                else
                {
                    info.m_cnt = search._count;
                    info.m_TotalPage = search._TotalPage;
                }
            }
            m_work.ReportProgress(60);

            SDATA sd = search.GetSDATA();
            info.m_len = sd.GetLen();
            info.m_sentence = new String[info.m_len];
            Array.Copy(sd.GetSentens(), info.m_sentence, info.m_len);
            info.m_translation = new String[sd._tlen];
            Array.Copy(sd.GetTranslation(), info.m_translation, sd._tlen);

            // 같은 자료 파일을 다시 열 수 있도록 작업이 끝나면 닫습니다.
            search.Close();
        }

        private void ProgressWork(object sender, ProgressChangedEventArgs e)
        {
            m_ResultSearch.SetProgress(e.ProgressPercentage);
        }

        public override void CompletedWork(object sender, RunWorkerCompletedEventArgs e)
        {
            SearchInfo info = m_SearchInfo;
            bool kor = CommonUtil.IsKorFromString(info.m_keyword);

            if (info.m_type == 1)
            {
                m_ResultSearch.SetViewType(2);
                m_ResultSearch.InsertTextView(info.m_sentence, info.m_keyword);
            }
            else
            {
                m_ResultSearch.SetViewType(1);
                // kind 0 은 둘 다(Both), 1 은 영어(English), 2 는 한글(Korean) 입니다.
                if (info.m_kind == 1)
                    m_ResultSearch.InsertTextView(info.m_sentence, info.m_keyword);
                else if (info.m_kind == 2)
                    m_ResultSearch.InsertTextView(info.m_translation, info.m_keyword);
                else
                    m_ResultSearch.InsertTextView(info.m_sentence, info.m_translation, info.m_keyword);
            }
            m_BlockOn = (info.m_type == 1 && !kor);

            m_ResultSearch.InsertLabel(info.m_TotalPage, info.m_page, info.m_cnt, info.m_keyword);
            // 한글 검색의 쪽이 꽉 찼으면 다음 쪽이 더 있을 수 있습니다.
            m_ResultSearch.SetPage(info.m_TotalPage, info.m_page, kor && info.m_len == 100);
            m_ResultSearch.SetProgress(100);
        }

        override public BackgroundWorker GetWorker()
        {
            return m_work;
        }
    }
}
