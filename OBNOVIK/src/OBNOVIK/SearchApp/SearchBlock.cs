using System;

using WeldeRia.App;
using System.ComponentModel;

namespace OBNOVIK.SearchApp
{
    /// <summary>
    /// Moves through script blocks in the background and shows the sentences of the current block.
    /// </summary>
    class SearchBlock : WorkerApp.WorkUnit
    {
        private BackgroundWorker m_work;
        private SearchInfo m_SearchInfo;
        private Selralix m_selralix;

        private int m_JumpLen ;

        public SearchBlock()
        {
            m_work = new BackgroundWorker();
            m_work.WorkerReportsProgress = true;
            m_work.WorkerSupportsCancellation = true;
            m_work.DoWork += new DoWorkEventHandler(DoWork);
            m_work.ProgressChanged += new ProgressChangedEventHandler(ProgressWork);
            m_work.RunWorkerCompleted += new RunWorkerCompletedEventHandler(CompletedWork);
        

        }

        public void ConnectArg(SearchInfo searchinfo)
        {
            this.m_SearchInfo = searchinfo;
        }

        public override void DoWork(object sender, DoWorkEventArgs e)
        {
            // The block mode comes from the argument, but the reader comes from the SearchInfo
            // given to ConnectArg, so both should be the same object. Progress goes through
            // ReportProgress, since the progress bar belongs to the UI thread.
            SearchInfo pSearchInfo = (SearchInfo) e.Argument;
            m_work.ReportProgress(10);

            m_selralix = m_SearchInfo.GetScript();

            // m_block picks the move: 1 jumps back from the start by the selected result index, 2
            // goes to the next block, 3 to the previous one; any other value leaves the position
            // as it is.
            switch (pSearchInfo.m_block)
            {
                case 1: 
                    {
                        m_selralix.MoveBegin();
                        m_JumpLen = m_SearchInfo.m_select;
                        GetPreBlock(m_JumpLen);
                    }break;

                case 2: 
                    {
                        GetNextBlock();
                    }break;


                case 3: 
                    {
                        GetPreBlock();
                    }break;
            }

            // The reader is closed here, yet CompletedWork still reads the loaded block through
            // m_selralix.
            m_selralix.Close();
            m_work.ReportProgress(80);


        }

        public void GetPreBlock()
        {
            m_selralix.MovePreBlock();
        }

        public void GetPreBlock(int JumpLen)
        {
            m_selralix.MovePreBlock(JumpLen);
        }

        public void GetNextBlock(int JumpLen)
        {
            m_selralix.MoveNextBlock(JumpLen);
        }

        public void GetNextBlock()
        {
            m_selralix.MoveNextBlock();
        }

        private void ProgressWork(object sender, ProgressChangedEventArgs e)
        {
            m_SearchInfo.m_SearchReport.SetProgress(e.ProgressPercentage);
        }

        public override void  CompletedWork(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork has finished, so the block loaded there is the one shown; when
            // DoWork failed no block was loaded, and the pane keeps what it shows.
            if (e.Error != null)
            {
                return;
            }
            WeldeRia.App.SDATA sd = m_selralix.GetSDATA();

            String data = "";
            String [] sen = sd.GetSentens();
            // Only the first _len sentences are joined, one per line.
            for (int i = 0; i < sd._len; i++)
            {
                data = data + sen[i] + "\n" ;
            }

            // Keeps the current block length for a later jump.
            m_JumpLen = sd._len;
            m_SearchInfo.m_SearchReport.InsertBlockPage(data);
            m_SearchInfo.m_SearchReport.SetProgress(100);

        }

        override public BackgroundWorker GetWorker()
        {
            return m_work;
        }
      
    }
}
