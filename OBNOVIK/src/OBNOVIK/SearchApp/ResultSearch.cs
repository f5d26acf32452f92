/*
 * Forwards search output to caller-owned WinForms controls: a board page for paging, a view for
 * result text, a progress bar and a summary label. The constructor stores them and resets the bar
 * and label; the other methods only pass data on.
 */
using System;
using System.Windows.Forms;

namespace OBNOVIK.SearchApp
{
    class ResultSearch
    {
        //사이드 바 페이지 
        public SearchView.board.BoardPage m_BoardPage;
        //     ↑     ↑   ↑   ↑   ↑ 
        //메인보드 ↑ 페이지 ↑ 
        //        ↑     ↑ 
        //         뷰   프로 그래스바

        //검색 결과 내용이 출력되는 View        
        public SearchView.board.View m_view;

        //진행률 프로그래스 바
        ProgressBar m_progress;
        Label m_lblResult;

        public ResultSearch(ref SearchView.board.BoardPage ctrlPage, ref SearchView.board.View ctrlView, ref ProgressBar ctrlProgress, ref Label label)
        {
            m_BoardPage = ctrlPage;
            m_view = ctrlView;
            m_progress = ctrlProgress;
            m_lblResult = label;

            m_progress.Minimum = 0;
            // The 0 to 100 range means SetProgress expects a percentage, and ProgressBar throws on
            // values outside it.
            m_progress.Maximum = 100;
            m_lblResult.Text = "0  0/0";
        }

        // 100개  1/0
        public void InsertLabel(int TotalPage, int Page, int Total, string end)
        {
            // For example Total 100, Page 1, TotalPage 5 and end "" give "100   1/5      ".
            m_lblResult.Text = "" + Total + "   " + Page + "/" + TotalPage + "      " + end;
        }

        public void InsertTextView(String[] sentence, String[] translate, String keyword)
        {
            // With no view attached, results are dropped without error.
            if (m_view == null) return;
            m_view.AddStr(sentence, translate, keyword);
        }

        public void InsertTextView(String[] sentence, String keyword)
        {
            if (m_view == null) return;
            m_view.AddStr(sentence, keyword);
        }
     
        public void SetViewType(int type)
        {
            m_view.SetType(type);
        }

        public void SetPage(int TotalPage, int page, bool IncFlag)
        {
            // Set stores the new counts before MakePage runs.
            m_BoardPage.Set(TotalPage, page, IncFlag);
            m_BoardPage.MakePage();
        }

        public void InsertBlockPage(String str)
        {
            m_view.AddBlock(str);
        }

        /**
         * 검색 진행률 돌리는 프로그래스 바
         * ***/
        public void SetProgress(int value)
        {
            m_progress.Value = value;
        }
    }

}
