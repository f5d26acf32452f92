using SELRALIX.MainForm;
using System.ComponentModel;
using System.Windows.Forms;

namespace OBNOVIK.WorkerApp
{
    /***********************************************************************
     * 백그라운드 프로세스를 동작 시키는 클래스 입니다. 
     * [ Start ] 버튼 클릭시 실행 합니다. 
     **********************************************************************/
    class WorkerManager
    {
        // 백그라운드 작업 처리자
        BackgroundWorker m_work;

        // 작업에 따른 쿼리
        SearchApp.SearchInfo m_searchinfo;

        // 생성자
        public WorkerManager()
        {
            m_work = null;
            m_searchinfo = null;
        }

        // 실행중이면 True
        public bool IsBusy()
        {
            if (m_work == null) return false;
            return m_work.IsBusy;
        }

        // 백그라운드 작업을 연결 합니다.
        public void ConnectWork(WorkUnit worker)
        {
            m_work = worker.GetWorker();
        }

        // 수행할 작업 SerchInfo를 넣어 줍니다.
        public void Async(SearchApp.SearchInfo searchinfo)
        {
            m_searchinfo = searchinfo;
        }

        // 작업 수행이 성공 하였다면 True,
        // 실패하였다면 False
        public bool Run()
        {
            // Refuses to start when no worker is connected or one is still running, because
            // RunWorkerAsync throws on a busy worker.
            if (m_work == null || IsBusy())
                return false;

            // The SearchInfo set by Async is passed as the job argument; without a prior Async
            // call the job receives null.
            m_work.RunWorkerAsync(m_searchinfo);   
            return true;
        }

        // 작업을 종료하고 싶다면
        public bool Cancel()
        {
            if (IsBusy())
            {
                // Only requests cancellation; the job must check CancellationPending itself to
                // stop.
                m_work.CancelAsync();
                return true;
            }

            return false;
        }
    }
}
