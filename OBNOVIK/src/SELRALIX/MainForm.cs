/*
 * Builds the main window, points the app object at the program's own folder, and connects the
 * search bar, page bar, progress bar, result label and result view to one SearchRun. It then lets
 * the ID and password boxes join or log in a user through the app's user store. The constructor's
 * order matters: the path is set before the private folder is made and before the searcher takes
 * the controls. One SearchCmd is shared by the view and the page bar, so both start searches the
 * same way.
 */
using System;
using System.IO;
using System.Windows.Forms;

using AppManager;
using UserStore;
using OBNOVIK.ArgUtil;
using OBNOVIK.SearchApp;

using View = SearchView.board.View;
using BoardPage = SearchView.board.BoardPage;

namespace SELRALIX.MainForm
{
    /// <summary>
    /// The main window: the search bar with the ID and password boxes beside it, the page bar
    /// and the result label, and the result view.
    /// </summary>
    public class MainForm : Form
    {
        private ObnoVik m_app;

        public MainForm()
        {
            InitializeComponent();

            m_app = new ObnoVik();
            // Set before GetPath and GetUserOper are used below, since the private folder and the
            // user store both build their paths on it.
            m_app.SetPath(Application.StartupPath);
            // 개인사전은 data\private 아래에 쓰는데 FileStream 은 폴더를 만들지 않습니다.
            Directory.CreateDirectory(m_app.GetPath() + "\\data\\private");

            // The page bar, view, progress bar, result label and app go in by reference, so the
            // searcher works on these very controls.
            m_SearchRun.InitSearcher(ref m_BoardPage, ref m_View, ref m_Progress, ref m_lblResult, ref m_app);
            m_View.CreateList();
            SearchCmd cmd = new SearchCmd(m_SearchRun);
            // The view and the page bar get the same command object, so a search started from
            // either runs through the same SearchRun.
            m_View.AttachArg(cmd);
            m_BoardPage.AttachArg(cmd);
            // Gives the view the same user store that the Join and Login buttons use, so a login
            // made here is the one the view sees.
            m_View.setUserOper(m_app.GetUserOper());
        }

        // Add 가 비밀번호를 바꿔 쓰므로 누를 때마다 새로 만듭니다.
        private CUserInfo BoxUser()
        {
            CUserInfo info = new CUserInfo();
            info.sId = txtId.Text;
            // The nickname is simply the ID, since no separate box exists for it.
            info.sNick = txtId.Text;
            info.sPasswd = txtPasswd.Text;
            return info;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // A failed login also clears any earlier login in the user store.
            if (m_app.GetUserOper().Login(BoxUser()))
                lblUser.Text = txtId.Text + " 로그인";
            else
                lblUser.Text = "로그인 실패";
        }

        private void btnJoin_Click(object sender, EventArgs e)
        {
            // 빈 ID 는 user 폴더 자체를 파일로 만들려 하므로 보내지 않습니다.
            if (txtId.Text.Length > 0 && m_app.GetUserOper().Add(BoxUser()))
                lblUser.Text = txtId.Text + " 가입 완료";
            else
                lblUser.Text = "가입 실패";
        }

        private void InitializeComponent()
        {
            this.m_SearchRun = new SearchRun();
            this.txtId = new TextBox();
            this.txtPasswd = new TextBox();
            this.btnJoin = new Button();
            this.btnLogin = new Button();
            this.lblUser = new Label();
            this.m_BoardPage = new BoardPage();
            this.m_lblResult = new Label();
            this.m_Progress = new ProgressBar();
            this.m_View = new View();
            this.SuspendLayout();

            this.m_SearchRun.Name = "m_SearchRun";
            this.m_SearchRun.Location = new System.Drawing.Point(0, 0);
            this.txtId.Name = "txtId";
            this.txtId.Location = new System.Drawing.Point(520, 11);
            this.txtId.Size = new System.Drawing.Size(100, 21);
            this.txtPasswd.Name = "txtPasswd";
            this.txtPasswd.Location = new System.Drawing.Point(626, 11);
            this.txtPasswd.Size = new System.Drawing.Size(100, 21);
            this.txtPasswd.PasswordChar = '*';
            this.btnJoin.Name = "btnJoin";
            this.btnJoin.Location = new System.Drawing.Point(732, 10);
            this.btnJoin.Size = new System.Drawing.Size(60, 23);
            this.btnJoin.Text = "Join";
            this.btnJoin.Click += new System.EventHandler(this.btnJoin_Click);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Location = new System.Drawing.Point(798, 10);
            this.btnLogin.Size = new System.Drawing.Size(60, 23);
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            this.lblUser.Name = "lblUser";
            this.lblUser.Location = new System.Drawing.Point(866, 15);
            this.lblUser.AutoSize = true;
            this.m_BoardPage.Name = "m_BoardPage";
            this.m_BoardPage.Location = new System.Drawing.Point(0, 47);
            this.m_lblResult.Name = "m_lblResult";
            this.m_lblResult.Location = new System.Drawing.Point(520, 52);
            this.m_lblResult.AutoSize = true;
            this.m_Progress.Name = "m_Progress";
            this.m_Progress.Location = new System.Drawing.Point(866, 50);
            this.m_Progress.Size = new System.Drawing.Size(200, 18);
            this.m_View.Name = "m_View";
            this.m_View.Location = new System.Drawing.Point(0, 75);

            this.ClientSize = new System.Drawing.Size(1290, 630);
            this.Controls.Add(this.m_SearchRun);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.txtPasswd);
            this.Controls.Add(this.btnJoin);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.m_BoardPage);
            this.Controls.Add(this.m_lblResult);
            this.Controls.Add(this.m_Progress);
            this.Controls.Add(this.m_View);
            this.Name = "MainForm";
            this.Text = "OBNOVIK";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private SearchRun m_SearchRun;
        private TextBox txtId;
        private TextBox txtPasswd;
        private Button btnJoin;
        private Button btnLogin;
        private Label lblUser;
        private BoardPage m_BoardPage;
        private Label m_lblResult;
        private ProgressBar m_Progress;
        private View m_View;
    }
}
