/*
 * Search bar that takes a keyword, a Talk or Script choice and a language choice, and hands each
 * straight to the SearchMain made in InitSearcher. The search button checks the keyword and calls
 * Searching. The radio buttons call ChangeType and the combo calls ChangeKind, so SearchMain holds
 * all the query state. ReSearching, InitBlock, NextBlock and PreBlock let other controls reach the
 * same SearchMain for paging and block moves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AppManager;

using View = SearchView.board.View;
using BoardPage = SearchView.board.BoardPage;

namespace OBNOVIK.SearchApp
{
    /// <summary>
    /// Search bar with the keyword, the Talk/Script choice and the language choice; all work is
    /// passed on to SearchMain.
    /// </summary>
    public class SearchRun : UserControl
    {
        /// <summary>
        /// Set once by InitSearcher; every handler and forwarder calls through it.
        /// </summary>
        private SearchMain m_searcher;

        public SearchRun()
        {
            // The designer checks Talk and sets the combo text to Both before it attaches the
            // handlers, so building the control calls none of them while m_searcher is still null.
            InitializeComponent();

        }


        /// <summary>
        /// Must be called before any other member, since they all use m_searcher.
        /// </summary>
        public void InitSearcher(ref BoardPage ctrlpage,  ref View ctrlview, ref ProgressBar progress, ref System.Windows.Forms.Label label,ref ObnoVik app)
        {
            m_searcher = new SearchMain(ref ctrlpage, ref ctrlview, ref progress,ref label, ref app);
      
        }

     
        private void btnSearch_Click(object sender, EventArgs e)
        {

            // An empty keyword, or one of only spaces, is rejected with a message.
            if (txtBoxKeyword.Text == null || txtBoxKeyword.Text.Trim() == "")
            {
                MessageBox.Show("검색어를 작성해 주세요");
                txtBoxKeyword.Focus();
                return;
            }

            // The text goes on untrimmed; here it is only checked for being empty.
            m_searcher.Searching(this.txtBoxKeyword.Text);
        }


        public void ReSearching(int page)
        {
            m_searcher.ReSearch(page);

        }

        public void InitBlock(int select)
        {
            m_searcher.InitBlock(select);
           
        }

        public void NextBlock()
        {
            m_searcher.NextBlock();

        }

        public void PreBlock()
        {
            m_searcher.PreBlock();

        }

        private void radScript_CheckedChanged(object sender, EventArgs e)
        {
            this.comboKind.Enabled = false;
            // Script searches ignore the language choice, so the combo is disabled. Type 1 is
            // script and 0 is talk.
            m_searcher.ChangeType(1);

        }

        private void radType_CheckedChanged(object sender, EventArgs e)
        {
            this.comboKind.Enabled = true;
            // Neither radio handler reads Checked, so each one runs both when its button is set
            // and when it is cleared.
            m_searcher.ChangeType(0);

        }

        private void comboKind_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no item selected, SelectedIndex is -1, and the default unchecked cast turns it
            // into 255.
            ComboBox combo = (ComboBox)sender;
            // The index follows the combo order: 0 Both, 1 English, 2 Korean.
            m_searcher.ChangeKind((Byte)combo.SelectedIndex);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        private System.ComponentModel.IContainer components = null;
     

        private void InitializeComponent()
        {
            this.txtBoxKeyword = new System.Windows.Forms.TextBox();
            this.btnSearch = new System.Windows.Forms.Button();
            this.radType = new System.Windows.Forms.RadioButton();
            this.radScript = new System.Windows.Forms.RadioButton();
            this.comboKind = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // txtBoxKeyword
            // 
            this.txtBoxKeyword.Location = new System.Drawing.Point(15, 11);
            this.txtBoxKeyword.Name = "txtBoxKeyword";
            this.txtBoxKeyword.Size = new System.Drawing.Size(145, 21);
            this.txtBoxKeyword.TabIndex = 0;
           // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(166, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(99, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Search";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // radType
            // 
            this.radType.AutoSize = true;
            this.radType.Checked = true;
            this.radType.Location = new System.Drawing.Point(288, 15);
            this.radType.Name = "radType";
            this.radType.Size = new System.Drawing.Size(47, 16);
            this.radType.TabIndex = 2;
            this.radType.TabStop = true;
            this.radType.Text = "Talk";
            this.radType.UseVisualStyleBackColor = true;
            this.radType.CheckedChanged += new System.EventHandler(this.radType_CheckedChanged);
            // 
            // radScript
            // 
            this.radScript.AutoSize = true;
            this.radScript.Location = new System.Drawing.Point(341, 15);
            this.radScript.Name = "radScript";
            this.radScript.Size = new System.Drawing.Size(55, 16);
            this.radScript.TabIndex = 3;
            this.radScript.Text = "Script";
            this.radScript.UseVisualStyleBackColor = true;
            this.radScript.CheckedChanged += new System.EventHandler(this.radScript_CheckedChanged);
            // 
            // comboKind
            // 
            this.comboKind.FormattingEnabled = true;
            this.comboKind.Items.AddRange(new object[] {
            "Both",
            "English",
            "Korean"});
            this.comboKind.Location = new System.Drawing.Point(399, 13);
            this.comboKind.Name = "comboKind";
            this.comboKind.Size = new System.Drawing.Size(86, 20);
            this.comboKind.TabIndex = 4;
            this.comboKind.Text = "Both";
            this.comboKind.SelectedIndexChanged += new System.EventHandler(this.comboKind_SelectedIndexChanged);
            // 
            // SearchRun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboKind);
            this.Controls.Add(this.radScript);
            this.Controls.Add(this.radType);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.txtBoxKeyword);
            this.Name = "SearchRun";
            this.Size = new System.Drawing.Size(505, 47);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TextBox txtBoxKeyword;                
        private Button btnSearch;        
        private RadioButton radType;
        private RadioButton radScript;
        private ComboBox comboKind;
             

    }
}
