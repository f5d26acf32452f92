/*
 * Shows search results as a column of up to 100 reusable read-only rich text boxes, with the
 * current script block in a side pane of a split container. CreateList builds the boxes once, and
 * AddStr fills them, colouring the first whole-word match of the keyword that SearchExactTextPos
 * finds. A left click highlights one box and asks the attached ICmd for the block around it, while
 * the Pre and Next buttons ask it for the neighbouring blocks. AddBlock replaces the side pane's
 * text. AttachArg, setUserOper and CreateList must run before the boxes and buttons are used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using OBNOVIK.WorkerApp;
using AppManager;
using WeldeRia.App;


using OBNOVIK.ArgUtil;

using UserStore;

namespace SearchView.board
{
    /// <summary>
    /// Result panel: up to 100 read-only text boxes for matches on the right, and the current
    /// script block on the left.
    /// </summary>
    public class View: UserControl
    {

        /// <summary>
        /// Width of the block pane in the vertical layout, used when SetType shows the pane and
        /// when rotating back.
        /// </summary>
        const int DIS_WIDTH = 354;
        const int ONE_WIDTH = 280;
        const int TWO_WIDTH = 640;

        
        /// <summary>
        /// Text of the box last right-clicked while logged in; the dictionary menu item adds this
        /// text.
        /// </summary>
        private String m_selString;
        /// <summary>
        /// Built by CreateList as 100 boxes whose Tag holds their index; null until then.
        /// </summary>
        private RichTextBox[] m_ctrlList;
        private int m_type;
        /// <summary>
        /// Index of the highlighted box, or -1 when no box has been clicked yet.
        /// </summary>
        private int m_OldSelView;
        /// <summary>
        /// Receives block requests: SetKind picks the move and Run starts it. Set by AttachArg and
        /// null until then.
        /// </summary>
        private OBNOVIK.ArgUtil.ICmd m_arg;

        /// <summary>
        /// Supplies the login state, the user info and the base path for the dictionary file; set
        /// by setUserOper.
        /// </summary>
        private CUserOperation _UserOper;
        /// <summary>
        /// Win32 call that hides a window's text caret, so the read-only boxes show no blinking
        /// cursor.
        /// </summary>
        [DllImport("user32.dll")]
        static extern bool HideCaret(IntPtr hWnd);
        /// <summary>
        /// The box array is released before the designer components; CreateList always fills
        /// exactly 100 entries.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_ctrlList != null)
            {
                for (int i = 0; i < 100; i++)
                {
                    if (m_ctrlList[i] != null)
                        m_ctrlList[i].Dispose();
                    m_ctrlList[i] = null;
                }
                m_ctrlList = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.CtrlBlockPage = new System.Windows.Forms.RichTextBox();
            this.CtrlFlowList = new System.Windows.Forms.FlowLayoutPanel();
            this.BtnRotate = new System.Windows.Forms.Button();
            this.BtnPre = new System.Windows.Forms.Button();
            this.BtnNext = new System.Windows.Forms.Button();
            this.selectItempMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.개인사전에추가ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.selectItempMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Location = new System.Drawing.Point(3, 31);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.CtrlBlockPage);
            this.splitContainer1.Panel1MinSize = 0;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.CtrlFlowList);
            this.splitContainer1.Size = new System.Drawing.Size(1034, 500);
            this.splitContainer1.SplitterDistance = DIS_WIDTH;
            this.splitContainer1.TabIndex = 0;
            // 
            // CtrlBlockPage
            // 
            this.CtrlBlockPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CtrlBlockPage.Location = new System.Drawing.Point(0, 0);
            this.CtrlBlockPage.Name = "CtrlBlockPage";
            this.CtrlBlockPage.Size = new System.Drawing.Size(354, 500);
            this.CtrlBlockPage.TabIndex = 0;
            this.CtrlBlockPage.Text = "";
            // 
            // CtrlFlowList
            // 
            this.CtrlFlowList.AutoScroll = true;
            this.CtrlFlowList.AutoScrollMargin = new System.Drawing.Size(10, 10);
            this.CtrlFlowList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.CtrlFlowList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CtrlFlowList.Location = new System.Drawing.Point(0, 0);
            this.CtrlFlowList.Name = "CtrlFlowList";
            this.CtrlFlowList.Size = new System.Drawing.Size(676, 500);
            this.CtrlFlowList.TabIndex = 0;
            // 
            // BtnRotate
            // 
            this.BtnRotate.Location = new System.Drawing.Point(6, 3);
            this.BtnRotate.Name = "BtnRotate";
            this.BtnRotate.Size = new System.Drawing.Size(52, 25);
            this.BtnRotate.TabIndex = 1;
            this.BtnRotate.Text = "Rotate";
            this.BtnRotate.UseVisualStyleBackColor = true;
            this.BtnRotate.Click += new System.EventHandler(this.BtnRotate_Click);
            // 
            // BtnPre
            // 
            this.BtnPre.Location = new System.Drawing.Point(64, 3);
            this.BtnPre.Name = "BtnPre";
            this.BtnPre.Size = new System.Drawing.Size(54, 25);
            this.BtnPre.TabIndex = 2;
            this.BtnPre.Text = "Pre";
            this.BtnPre.UseVisualStyleBackColor = true;
            this.BtnPre.Click += new System.EventHandler(this.BtnPre_Click);
            // 
            // BtnNext
            // 
            this.BtnNext.Location = new System.Drawing.Point(124, 3);
            this.BtnNext.Name = "BtnNext";
            this.BtnNext.Size = new System.Drawing.Size(54, 25);
            this.BtnNext.TabIndex = 3;
            this.BtnNext.Text = "Next";
            this.BtnNext.UseVisualStyleBackColor = true;
            this.BtnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // selectItempMenu
            // 
            this.selectItempMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.개인사전에추가ToolStripMenuItem});
            this.selectItempMenu.Name = "selectItempMenu";
            this.selectItempMenu.Size = new System.Drawing.Size(163, 48);
            // 
            // 개인사전에추가ToolStripMenuItem
            // 
            this.개인사전에추가ToolStripMenuItem.Name = "개인사전에추가ToolStripMenuItem";
            this.개인사전에추가ToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.개인사전에추가ToolStripMenuItem.Text = "개인사전에 추가";
            this.개인사전에추가ToolStripMenuItem.Click += new System.EventHandler(this.개인사전에추가ToolStripMenuItem_Click);
            // 
            // View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.BtnNext);
            this.Controls.Add(this.BtnPre);
            this.Controls.Add(this.BtnRotate);
            this.Controls.Add(this.splitContainer1);
            this.Name = "View";
            this.Size = new System.Drawing.Size(1290, 554);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.selectItempMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        private RichTextBox CtrlBlockPage;
        private FlowLayoutPanel CtrlFlowList;
        private Button BtnRotate;
        private Button BtnPre;
        private Button BtnNext;
        private ContextMenuStrip selectItempMenu;
        private ToolStripMenuItem 개인사전에추가ToolStripMenuItem;
        
        public View()
        {
            InitializeComponent();

            m_ctrlList = null;
            m_type = 1;
            m_OldSelView = -1;
            m_arg = null;
            m_selString = "";
        }

        public void AttachArg(ICmd arg)
        {
            m_arg = arg;
        }

        public void setUserOper(CUserOperation UserOper)
        {
            _UserOper = UserOper;
        }

        private void VIEW_MOUSEDOWN_EVENT(Object sender, MouseEventArgs e)
        {
            RichTextBox rtb = (RichTextBox)sender;
            int selView;
            // Cleared on every press, so a right-click that opens no menu leaves no stale text for
            // the menu item.
            m_selString = "";
            IntPtr intptr;
            // A right-click on a non-empty box offers to add its whole text to the personal
            // dictionary, and only when the user is logged in. Any other click selects the box.
            if (e.Button == MouseButtons.Right && rtb.Text.Length > 0)
            {
                // _UserOper must have been set through setUserOper before anyone right-clicks a
                // non-empty box.
                if (_UserOper.IsLogin())
                {
                    m_selString = rtb.Text;
                    selectItempMenu.Show(Cursor.Position.X, Cursor.Position.Y);
                }
            }
            else
            {
                // Tag holds the box index set in CreateList.
                selView = (int)rtb.Tag;

                // The previous box is reset to white so only one box stays highlighted.
                if (m_OldSelView > -1 && selView != m_OldSelView)
                {
                    // The old box also gets its default cursor back and has its caret hidden
                    // again.
                    m_ctrlList[m_OldSelView].Cursor = System.Windows.Forms.Cursors.Default;
                    m_ctrlList[m_OldSelView].BackColor = Color.White;
                    intptr = m_ctrlList[m_OldSelView].Handle;
                    HideCaret(intptr);

                }
                m_ctrlList[selView].Cursor = System.Windows.Forms.Cursors.Hand;
                m_ctrlList[selView].BackColor = Color.SkyBlue;
                m_OldSelView = selView;

                // The caret is hidden again after each click, because pressing on a box can focus
                // it and show its caret.
                intptr = m_ctrlList[selView].Handle;
                HideCaret(intptr);
                // Kind 1 with the box index asks for the block around that result; the Pre and
                // Next buttons use kinds 3 and 2.
                m_arg.SetKind(1);
                m_arg.Run(selView);
            }

        }

        private void VIEW_KEYDOWN_EVENT(Object sender, KeyEventArgs e)
        {

        }

        public void CreateList()
        {
            IntPtr intptr;

            // The boxes are created once; later searches reuse them.
            if (m_ctrlList != null) return;

            // Exactly 100 boxes are made; Dispose and AddStr rely on this count.
            m_ctrlList = new RichTextBox[100];
            for (int i = 0; i < 100; i++)
            {
                m_ctrlList[i] = new RichTextBox();
                m_ctrlList[i].Dock = System.Windows.Forms.DockStyle.Top;
                // Each box starts as wide as the full primary screen.
                m_ctrlList[i].Width = Screen.PrimaryScreen.Bounds.Width;
                m_ctrlList[i].Height = 60;
                m_ctrlList[i].Margin = new System.Windows.Forms.Padding(5, 1, 5, 1);

                m_ctrlList[i].Font = new Font("Arial",14,FontStyle.Bold,GraphicsUnit.Point,129);

                m_ctrlList[i].Anchor = System.Windows.Forms.AnchorStyles.Top;
                m_ctrlList[i].Anchor |= System.Windows.Forms.AnchorStyles.Right;

                m_ctrlList[i].BorderStyle = System.Windows.Forms.BorderStyle.None;

                m_ctrlList[i].MouseDown += new MouseEventHandler(VIEW_MOUSEDOWN_EVENT);
                m_ctrlList[i].KeyDown += new KeyEventHandler(VIEW_KEYDOWN_EVENT);
                m_ctrlList[i].Cursor = System.Windows.Forms.Cursors.Default;
                m_ctrlList[i].Multiline = true;
                m_ctrlList[i].BackColor = Color.White;
                // The index in Tag lets the one shared mouse handler tell which box was clicked.
                m_ctrlList[i].Tag = i;
                m_ctrlList[i].WordWrap = true;
                m_ctrlList[i].ReadOnly = true;
                m_ctrlList[i].ZoomFactor = 1;
                this.CtrlFlowList.Controls.Add(m_ctrlList[i]);


                // Reading Handle forces the window to exist so HideCaret has a handle to act on.
                intptr = m_ctrlList[i].Handle;
                HideCaret(intptr);
                

            }

        }

        public void PaintViewTextKeyword(RichTextBox tView, int start, int len)
        {
            // A negative start means no match, and the text stays unhighlighted.
            if (start < 0) return;

            // A new bold font is built from the box's own font for each highlight.
            Font myFont = new Font(tView.Font, FontStyle.Bold);
            tView.Select(start, len);
            tView.SelectionColor = Color.Violet;
            tView.SelectionFont = myFont;

        }

        public void PaintViewTextInit(RichTextBox tView, int start, int len)
        {
            if (start < 0) return;

            // Only the colour goes back to black; the font is left as it is.
            tView.Select(start, len);
            tView.SelectionColor = Color.Black;
        }


        public int SearchExactTextPos(String source, String keyword)
        {
           
            if (source == null) return -1;
            source = source.ToLower();
            keyword = keyword.ToLower();
            // A keyword longer than the source can never match.
            if (source.Length < keyword.Length) return -1;

            int i = 0;
            // cnt counts how many keyword characters have matched so far in the current word.
            int cnt = 0;
            while (i < source.Length)
            {
                // A space resets any partial match.
                if (source[i] == ' ') 
                { 
                    i++; 
                    cnt = 0; 
                    continue; 
                }
              
               
                if (cnt < keyword.Length && source[i] == keyword[cnt])
                {
                    cnt++;
                    int ii = i + 1;
                    // A first-character match that is not at the start of a word is discarded.
                    if (cnt == 1 && i > 0 && source[i - 1] != ' ')
                    {
                        cnt = 0;
                    }
                    // A full match counts only when it ends the source or is followed by a space,
                    // so "go" is found neither in "gone" nor in "go,".
                    if (cnt == keyword.Length && (ii == source.Length || ii < source.Length && source[ii] == ' ' || source[ii] == ' '))
                    {
                        return (i - cnt+1);
                    }
                }
                else
                    cnt = 0;

                i++;

                

            }
         
            return -1;

        }

        /// <summary>
        /// Overload for callers without likeflag; it passes false.
        /// </summary>
        public void AddStr(String[] arr_str, String keyword)
        {
            AddStr(arr_str, keyword, false);
        }

        public void AddStr(String[] arr_str, String keyword, bool likeflag)
        {
            // At most 100 results are shown; the boxes past the result count are emptied so
            // earlier results don't linger.
            int len = arr_str.Length > 100 ? 100 : arr_str.Length;

            // CreateList must have run first, since this loop writes into m_ctrlList.
            for (int i = 0; i < len; i++)
            {
                // The position is found in the raw string and used in the box, whose text is the
                // same string.
                int pos= SearchExactTextPos(arr_str[i], keyword);

                m_ctrlList[i].Text = arr_str[i];
                // The whole text goes back to black before the keyword is coloured, since the
                // boxes are reused between searches.
                PaintViewTextInit(m_ctrlList[i], 0, m_ctrlList[i].Text.Length);
                // keyword.Length is the highlight length, and it equals the matched span because a
                // match takes exactly one source character per keyword character.
                PaintViewTextKeyword(m_ctrlList[i], pos, keyword.Length);

                
            }

            for (int i = len; i < 100; i++)
            {
                m_ctrlList[i].Text = "";
            }
        }

        public void AddStr(String[] arr_str, String[] arr_str2, String keyword)
        {
            AddStr(arr_str, arr_str2, keyword, false);
        }

        public void AddStr(String[] arr_str, String[] arr_str2, String keyword, bool likeflag)
        {
            // Pairs entries up to the shorter array. The keyword is looked for only in the first
            // line; because that line comes first, the position it gives still holds in the joined
            // text.
            int len = arr_str.Length > arr_str2.Length ? arr_str2.Length : arr_str.Length;
            String newstr;


            // The cap comes after pairing, so 150 and 120 entries give 100 boxes, and 80 and 120
            // give 80.
            if (len > 100) len = 100;
            for (int i = 0; i < len; i++)
            {
                int pos = SearchExactTextPos(arr_str[i], keyword);

                // The second array's entry goes on a second line of the same box.
                newstr = arr_str[i] + "\n" + arr_str2[i];

                m_ctrlList[i].Text = newstr;
                PaintViewTextInit(m_ctrlList[i], 0, m_ctrlList[i].Text.Length);
                PaintViewTextKeyword(m_ctrlList[i], pos, keyword.Length);

               
            }

            for (int i = len; i < 100; i++)
            {
                m_ctrlList[i].Text = "";
            }

        }

        public void SetType(int type)
        {
            m_type = type;

            // Types 1 and 3 hide the block pane by moving the splitter to 0; other types show it
            // at 354 px.
            if (type == 1 || type == 3)
            {

                splitContainer1.SplitterDistance = 0;

            }
            else
            {
                splitContainer1.SplitterDistance = DIS_WIDTH;
            }

        }

        /// <summary>
        /// Toggles between side-by-side and stacked panes; each switch sets the splitter position
        /// again.
        /// </summary>
        private void BtnRotate_Click(object sender, EventArgs e)
        {
            if (splitContainer1.Orientation == System.Windows.Forms.Orientation.Vertical)
            {

                // Parent must be set when switching to horizontal, since the splitter distance is
                // taken from its height.
                splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
                // The horizontal layout gives the block pane one fifth of the parent height, so a
                // height of 500 gives 100.
                splitContainer1.SplitterDistance = (int)Math.Round((double)this.Parent.Size.Height / 5);

            }
            else
            {

                splitContainer1.Orientation = System.Windows.Forms.Orientation.Vertical;
                // Going back to vertical always shows the 354 px pane, even when SetType had
                // hidden it.
                splitContainer1.SplitterDistance = DIS_WIDTH;
            }
        }

        public void AddBlock(String str)
        {
            // Replaces the pane's whole text; no keyword colouring is applied here.
            this.CtrlBlockPage.Text = str;
        }

        private void BtnPre_Click(object sender, EventArgs e)
        {
            // Unlike the click handler, Run is called here without a box index.
            m_arg.SetKind(3);
            m_arg.Run();
        }

        private void BtnNext_Click(object sender, EventArgs e)
        {
            m_arg.SetKind(2);
            m_arg.Run();
        }

        private void 개인사전에추가ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Reached only from the menu that a logged-in right-click opens, so GetUserInfo is
            // read while a user is logged in.
            CUserInfo userInfo = _UserOper.GetUserInfo();

            string path = _UserOper.getPath();

         // A new reader is made for each addition and closed right after MyAdd.
         Selralix Dic = new Selralix();
         string userId = userInfo.sId;

            // Each user has one dictionary file, <path>\data\private\<id>.dic. The text added is
            // the one stored by the last right-click.
            Dic.MyAdd(path + "\\data\\private\\"  + userId + ".dic" , m_selString);
           Dic.MyClose();
        }

      
       
    }

  

 

}
