using System;
using System.Drawing;
using System.Windows.Forms;

using OBNOVIK.ArgUtil;

namespace SearchView.board
{
    /// <summary>
    /// Page bar: the pages of the current group of ten as links, the current page as plain text,
    /// and &lt; / &gt; to the group before / after.
    /// </summary>
    public class BoardPage : UserControl
    {
        const int GROUP = 10;

        private FlowLayoutPanel CtrlPageList;
        private ICmd m_arg;
        private int m_TotalPage;
        private int m_page;
        private bool m_IncFlag;

        public BoardPage()
        {
            CtrlPageList = new FlowLayoutPanel();
            CtrlPageList.Dock = DockStyle.Fill;
            this.Controls.Add(CtrlPageList);
            this.Size = new Size(505, 25);
            m_arg = null;
        }

        public void AttachArg(ICmd arg)
        {
            m_arg = arg;
        }

        public void Set(int TotalPage, int page, bool IncFlag)
        {
            m_TotalPage = TotalPage;
            m_page = page;
            m_IncFlag = IncFlag;
        }

        public void MakePage()
        {
            while (CtrlPageList.Controls.Count > 0)
            {
                CtrlPageList.Controls[0].Dispose();
            }

            int first = (m_page - 1) / GROUP * GROUP + 1;
            int last = Math.Min(first + GROUP - 1, m_TotalPage);

            if (first > 1) AddPage("<", first - 1);
            for (int i = first; i <= last; i++)
            {
                AddPage(i.ToString(), i == m_page ? 0 : i);
            }
            // 한글 검색은 전체 쪽수를 모르므로, IncFlag 이면 마지막 쪽 다음으로 갈 수 있습니다.
            if (last < m_TotalPage) AddPage(">", last + 1);
            else if (m_IncFlag) AddPage(">", m_TotalPage + 1);
        }

        // page 0 은 지금 쪽: 링크가 아닌 글자로 보입니다.
        private void AddPage(string text, int page)
        {
            Label ctrl;
            if (page == 0)
            {
                ctrl = new Label();
            }
            else
            {
                LinkLabel link = new LinkLabel();
                link.Tag = page;
                link.LinkClicked += new LinkLabelLinkClickedEventHandler(PAGE_CLICK_EVENT);
                ctrl = link;
            }
            ctrl.Text = text;
            ctrl.AutoSize = true;
            CtrlPageList.Controls.Add(ctrl);
        }

        private void PAGE_CLICK_EVENT(object sender, LinkLabelLinkClickedEventArgs e)
        {
            m_arg.SetKind(0);
            m_arg.Run((int)((LinkLabel)sender).Tag);
        }
    }
}
