/*
 * Finds a byte pattern with the Knuth–Morris–Pratt method: SetKeyWord encodes the pattern and
 * builds its table, then Search scans a buffer and counts matches in m_cnt.
 */
using System.Text;

public class rkmp {
    int [] m_tTable;
    int m_len;
    byte [] m_word;
    public ulong m_cnt;

    public rkmp() {
        m_cnt = 0;
    }

    /// <summary>
    /// Entry i is the length of the longest proper prefix of the first i bytes that is also their
    /// suffix, with -1 at 0; for ABAB it is -1,0,0,1.
    /// </summary>
    public void initTable(byte [] word) {
        m_tTable = new int[m_len];
        int pos = 2 , cnd = 0;
        m_tTable[0] = -1;
        if(m_len > 1) m_tTable[1] = 0;
        while( pos < m_len ) {
            if(word[pos-1] == word[cnd]) {
                cnd++;
                m_tTable[pos]= cnd;
                pos++;
            }
            else if(cnd > 0) {
                cnd = m_tTable[cnd];
            }
            else {
                m_tTable[pos] = 0;
                pos++;
            }
        }
        m_cnt = 0;
    }
    
    public void SetKeyWord(string word) {
        byte [] MyByte = Encoding.Default.GetBytes(word);
        // An empty keyword keeps the previous pattern and table.
        if (MyByte.Length == 0) return;
        m_len = MyByte.Length;
        m_word = MyByte;
        initTable(MyByte);
    }
    
    public bool Search(byte [] source) {
        return Search(source, true);
    }
 
    public bool Search(byte [] source, bool bfcnt) {
        int m=0, i=0;
        if(source.Length == 0) return false;
        int position;;
        int curlen = source.Length;
        if(curlen == 0) return false;
        m_cnt = 0; 

        while( m + i < curlen) {
            position = m+i;
            if(m_word[i] == source[position]) {
                i++;
                // After a match, i resets and m moves one past the match start, so overlapping
                // matches count; with bfcnt true it returns at the first, leaving m_cnt at 1.
                if(i == m_len) {
                    i = 0;
                    m_cnt++;
                    m++;
                    if(bfcnt == true) return true;
                }
            }
            else {
                m = m + i - m_tTable[i];
                if(i > 0) i = m_tTable[i];
            }
        }
        if(m_cnt > 0) return true;
        return false;
    }
}
