/*
 * Wraps a sentence searcher and its index, copying each result's sentence bytes (as ASCII) and
 * translation bytes (in the system default encoding) into one shared SDATA page that every search,
 * page and block call clears and refills. Callers read that page through GetSDATA before the next
 * call replaces it. A second set of methods works on a personal file of length-prefixed records:
 * MyAdd appends a record, MyDel zeroes the first byte of a matching one, MySearch followed by
 * GetMyData returns records that contain a query, and GetMyShow lists records. All three readers
 * parse the same layout, a 4-byte length and then the text, out of 3-byte reads. GetMyData and
 * GetMyShow keep their resume offsets in _mypos and _myspos, which MySearch, MyClose and Close
 * reset to 0.
 */
using System;
using System.Text;

using WeldeRia.UnitStream;
using WeldeRia.Dictionary;
using WeldeRia.Analy;
using WeldeRia.Indexer;
using WeldeRia.Searcher;

namespace WeldeRia.App {

    /// <summary>
    /// Fixed-size result page: parallel arrays of sentences and translations, each capped at the
    /// constructor size; any extra Add calls are silently ignored.
    /// </summary>
    public class SDATA {

        /// <summary>
        /// The 100 is only a default; the constructor replaces it, and it bounds all four Add
        /// methods.
        /// </summary>
        private int _size = 100;
        public string[] _sentence;
        public string[] _translation;
        /// <summary>
        /// Context lines kept apart from the main sentences; each array has its own count and the
        /// same capacity.
        /// </summary>
        public string[] _PreBlock;
        public string[] _NextBlock;
        public int _len;
        /// <summary>
        /// _tlen is kept apart from _len because GetPage and the block moves in Selralix add
        /// sentences only, so after them _len can be non-zero while _tlen is 0.
        /// </summary>
        public int _tlen;

        public int _PreLen;
        public int _NextLen;

        /// <summary>
        /// _tlen is not set here but starts at 0 as a field default; Clear resets it later.
        /// </summary>
        public SDATA(int size) {
            _sentence = new string[size];
            _translation = new string[size];
            _PreBlock = new string[size];
            _NextBlock = new string[size];
            _size = size;
            _len = 0;
            _PreLen = 0;
            _NextLen = 0;
        }

        public int GetLen() {
            return _len;
        } 

        /// <summary>
        /// Returns the backing array itself, including stale entries past the current count, so
        /// reads must stop at GetLen.
        /// </summary>
        public string[] GetSentens() {
            return _sentence;
        }

        public string[] GetTranslation() {
            return _translation;
        }

        /// <summary>
        /// Example: with size 100, the 101st Add is dropped and _len stays 100.
        /// </summary>
        public void Add(string str) {
            if(_len < _size) {
                _sentence[_len] = str;
                _len++;
            }
        }

        public void AddPre(string str) {
            if(_PreLen < _size) {
                _PreBlock[ _PreLen ] = str;
                _PreLen++;
            }
        }

        public void AddNext(string str) {
            if(_NextLen < _size) {
                _NextBlock[ _NextLen ] = str;
                _NextLen++;
            }
        }

        public void AddTranslate(string str) {
            if(_tlen < _size) {
                _translation[_tlen] = str;
                _tlen++;
            }
        }

        /// <summary>
        /// Counts are reset but the arrays are not cleared, so entries from earlier calls stay past
        /// the current length.
        /// </summary>
        public void Clear() {
            _len = 0;
            _tlen=0;
            ClearBlock();
        }

        /// <summary>
        /// Resets only the block counts, so sentences and translations already added stay readable.
        /// </summary>
        public void ClearBlock() {
            _PreLen = 0;
            _NextLen = 0;
        } 

        /// <summary>
        /// Returns null when empty; otherwise returns the whole backing array, so callers must
        /// bound reads with _PreLen or _NextLen.
        /// </summary>
        public string[] GetPreBlock() {
            if(_PreLen == 0) return null;
            return _PreBlock;
        }

        public string[] GetNextBlock() {
            if(_NextLen == 0) return null;
            return _NextBlock;
        }
    }
    public class Selralix
    {
        /// <summary>
        /// Caps both the SDATA page size and the number of records that one GetMyData or GetMyShow
        /// call returns.
        /// </summary>
        const int RESULTCNT = 100;
        SDATA _sdata;
        FSUnit _fu;
        SIndexer _sindex;
        SSearcher _search;
        /// <summary>
        /// Query bytes in the same default encoding MyAdd writes with; GetMyData skips records
        /// shorter than this.
        /// </summary>
        byte[] _myqbyte;
        /// <summary>
        /// Personal file reads go 3 bytes at a time, so the record parsers below must carry length
        /// prefixes and payloads across read boundaries.
        /// </summary>
        int MYREADSIZE = 3;
        /// <summary>
        /// Byte offsets in the personal file, always at a record boundary: _mypos is where
        /// GetMyData resumes and _myspos is where GetMyShow resumes.
        /// </summary>
        int _mypos;
        int _myspos;
        rkmp _kmp;
        /// <summary>
        /// Copied from the searcher after each Search, as the hit count and the page count.
        /// </summary>
        public int _count;
        public int _TotalPage;
        public string _myquery;

        string _myfile;
        /// <summary>
        /// Creates only the KMP matcher, leaving _sdata, _fu, _sindex and _search null.
        /// </summary>
        public Selralix() {
            _kmp = new rkmp();
        }

        /// <summary>
        /// The indexer wraps a fresh FSUnit that is not opened here, while the searcher gets the
        /// filename.
        /// </summary>
        public Selralix(string filename) {
            _sdata = new SDATA(RESULTCNT);
            _fu= new FSUnit();
            _sindex = new SIndexer(_fu);
            _search = new SSearcher(filename);
            _kmp = new rkmp();
        }

        /// <summary>
        /// Runs the query through the searcher with this object's indexer, then copies out the
        /// count and the page total.
        /// </summary>
        public void Search(string str) {
            Query _query = new Query(str);
            _search.Search(_sindex, _query);
            _count = _search._count;
            _TotalPage = _search._page;
        }

        public void ChgDevice(string name) {
            _search.ChgDevice(name);
        }

        public int RealCount() {
            return _search.RealCount();
        }

        /// <summary>
        /// Drains the page by calling GetCurData until it returns null. Example: sentence bytes
        /// "hello" with _point 12 become "hello,12". Bytes above 127 become '?' under ASCII, and
        /// only the first 100 entries fit in SDATA.
        /// </summary>
        public void GetPage(int page) {
            WeldeRia.store.Page gPage = _search.GetPage(page);
            _sdata.Clear();
            WSentence Cdata;
            while((Cdata = gPage.GetCurData()) != null) {
                byte[] tbyte = Cdata.GetSenByte();
                string  mystr = Encoding.ASCII.GetString(tbyte);
                // The sentence and its score are joined with a comma, so callers split on the last
                // comma.
                mystr = mystr +','+ Cdata._point;
                _sdata.Add(mystr);
            }
        }

        /// <summary>
        /// GetWLen gives how many entries of the returned array are valid. Sentences are decoded as
        /// ASCII and translations in the default encoding. Returns true only when at least one
        /// sentence came back.
        /// </summary>
        public bool Next() {
            _sdata.Clear();
            WSentence[] wsents = _search.Next();
            byte[] tbyte;
            string tstr;
            int len = _search.GetWLen();
            for(int i =0; i<len ; i++) {
                tbyte = wsents[i].GetSenByte();
                tstr = System.Text.Encoding.ASCII.GetString(tbyte);
                _sdata.Add(tstr);
                if(wsents[i]._translation != null) {
                    tstr = Encoding.Default.GetString(wsents[i]._translation);
                    _sdata.AddTranslate(tstr);
                } else {
                    _sdata.AddTranslate("");
                }
            }
            if(len > 0) return true;
            return false;
        }

        /// <summary>
        /// Same steps as Next, but the array comes from the searcher's Pre call.
        /// </summary>
        public bool Pre() {
            _sdata.Clear();
            WSentence[] wsents = _search.Pre();
            byte[] tbyte;
            string tstr;
            int len = _search.GetWLen();
            for(int i =0; i<len ; i++) {
                tbyte = wsents[i].GetSenByte();
                tstr = System.Text.Encoding.ASCII.GetString(tbyte);
                _sdata.Add(tstr);
                if(wsents[i]._translation != null) {
                    tstr = Encoding.Default.GetString(wsents[i]._translation);
                    _sdata.AddTranslate(tstr);
                } else {
                    _sdata.AddTranslate("");
                }
            }
            if(len > 0) return true;
            return false;
        }
        /// <summary>
        /// Reuses the str parameter as scratch after the search and, unlike Next and Pre, reports
        /// nothing back; callers check GetSDATA().GetLen().
        /// </summary>
        public void FindSem(string str) {
            _sdata.Clear();
            WSentence [] wd = _search.FindSem(_sindex, str);
            byte[] tbyte;
            int len = _search.GetWLen();
            for(int i=0;i < len;i++) {
               tbyte = wd[i].GetSenByte();
               str = System.Text.Encoding.ASCII.GetString(tbyte);
               _sdata.Add(str);
               if(wd[i]._translation != null) {
                    str = Encoding.Default.GetString(wd[i]._translation);
                    _sdata.AddTranslate(str);
               } else {
                    _sdata.AddTranslate("");
               }
            }
        }

        /// <summary>
        /// Moves the searcher's current block by indicate and lists its _wlen sentences. No
        /// translations are added, so _tlen stays 0 after the Clear.
        /// </summary>
        public void MovePreBlock(int indicate) {
            WeldeRia.store.SBlock tSBlock;
            byte[] gByte;
            string gstring;
            tSBlock = _search.GetBlock();
            tSBlock.MovePre(indicate);
            _sdata.Clear();
            for(int i=0;i<tSBlock._wlen;i++) {
                gByte = tSBlock._wsents[i].GetSenByte();
                gstring = System.Text.Encoding.ASCII.GetString(gByte);
                _sdata.Add(gstring);
            }
        }

        /// <summary>
        /// Calls the overload with 0 as the position.
        /// </summary>
        public void MovePreBlock() {
            MovePreBlock(0);
        }

        /// <summary>
        /// Moves the searcher's current block forward by indicate, then replaces the page with the
        /// block's sentences only.
        /// </summary>
        public void MoveNextBlock(int indicate) {
            WeldeRia.store.SBlock tSBlock;
            byte[] gByte;
            string gstring;
            tSBlock = _search.GetBlock();
            tSBlock.MoveNext(indicate);
            _sdata.Clear();
            
            for(int i=0;i < tSBlock._wlen ; i++) {
                gByte = tSBlock._wsents[i].GetSenByte();
                gstring = System.Text.Encoding.ASCII.GetString(gByte);
                _sdata.Add(gstring);
            }
        }
        public void MoveNextBlock() {
            // Moves forward from the last sentence shown; with nothing shown, it does nothing.
            if(_sdata._len > 0 ) {
                MoveNextBlock(_sdata._len-1);
            }
        }

        /// <summary>
        /// Moves the current block back to its start and lists its sentences, without translations.
        /// </summary>
        public void MoveBegin() {
            WeldeRia.store.SBlock tSBlock;
            byte[] gByte;
            string gstring;
            tSBlock = _search.GetBlock();
            tSBlock.MoveBegin();
            _sdata.Clear();
            
            for(int i=0;i < tSBlock._wlen ; i++) {
                gByte = tSBlock._wsents[i].GetSenByte();
                gstring = System.Text.Encoding.ASCII.GetString(gByte);
                _sdata.Add(gstring);
            }
        }
        /// <summary>
        /// Unlike GetPage, no score is appended to the sentence.
        /// </summary>
        public void GetPageTranslate(int page) {
            WeldeRia.store.Page gPage = _search.GetPageTranslate(page);
            _sdata.Clear();
            WSentence Cdata;
            while((Cdata = gPage.GetCurData()) != null) {
                byte[] tbyte = Cdata.GetSenByte();
                string mystr = Encoding.ASCII.GetString(tbyte);
                _sdata.Add(mystr);
                // A translation is always added, empty when missing, so the sentence and
                // translation indexes stay aligned, as in FindSem, Next and Pre.
                if(Cdata._translation != null) {
                    mystr = Encoding.Default.GetString(Cdata._translation);
                }
                else {
                    mystr = "";
                }
                _sdata.AddTranslate(mystr);
            }
        }

        /// <summary>
        /// Byte-by-byte equality. source is used without a null check, so callers pass the encoded
        /// query.
        /// </summary>
        private bool ExactCmp(byte [] source, byte [] target) {
            // A record whose first byte is 0 never matches; MyDel writes that 0 byte to mark a
            // record as deleted. An empty record has no byte to mark, so it never matches either.
            if(target == null || source.Length != target.Length || source.Length == 0 || target[0] == 0) {
                return false;
            }
            for(int i=0; i<source.Length ; i++) {
                if(source[i] != target[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Builds a new array sized to the hit count and leaves SDATA as it was; returns null when
        /// there are no hits.
        /// </summary>
        public string[] FindCntSents(int wcnt) {
            WSentence [] wd = _search.FindCntSents(_sindex, wcnt);
            int Cnt = _search.GetWLen();
            if(Cnt == 0) return null;
            byte[] tbyte;
            string [] ret = new string[Cnt];
            for(int i=0;i < Cnt;i++) {
               tbyte = wd[i].GetSenByte();
               ret[i] = System.Text.Encoding.ASCII.GetString(tbyte);
            }
            return ret;
        }

        /// <summary>
        /// Returns the shared instance, so its contents change on the next search or move call.
        /// </summary>
        public SDATA GetSDATA() {
            return _sdata;
        }

        /// <summary>
        /// Closes the searcher when there is one and resets both personal-file offsets; _sindex is
        /// not closed here.
        /// </summary>
        public void Close() {
            if(_search != null) {
                _search.Close();
            }
            MyClose();
        }

        /// <summary>
        /// Record format: 4-byte length from BitConverter (machine byte order), then the text in
        /// the system default encoding. Example: "abc" becomes 03 00 00 00 61 62 63 on a
        /// little-endian machine.
        /// </summary>
        public void MyAdd(string filename, string str) {
            // CheckOpen creates the file when it is missing, and Append writes at the end whatever
            // the position was.
            FSUnit cmfu = new FSUnit();
            cmfu.CheckOpen(filename);
            byte[] tbyte = Encoding.Default.GetBytes(str);
            int len = tbyte.Length;
            byte[] len1 = BitConverter.GetBytes(len);
            cmfu.Append(len1);
            cmfu.Append(tbyte);
            cmfu.Close();
        }

        /// <summary>
        /// Finds the first live record equal to str and overwrites its first text byte with 0. The
        /// file keeps its length and other records stay where they are.
        /// </summary>
        public void MyDel(string filename, string str) {
            // len -1 means no record text is in progress, p counts header bytes gathered so far, q
            // holds the current record's text length, and point is the byte offset of that text.
            FSUnit _mfu = new FSUnit();
            byte[] tbyte;
            byte[] gDataT =null;
            byte[] tLen = new byte[4];
            int len = -1;
            int nt;
            
            int p =0, q = 0;
            int point = 0;
            bool gCopy = false;
            bool gFound = false;
            byte[] mystr;
            
            // Encoded the same way MyAdd encodes, so equal strings give equal bytes.
            mystr = Encoding.Default.GetBytes(str);
            _mfu.Open(filename);
            try {
                // A length below 0 or above the file size marks the data as corrupt and stops the
                // scan, so no huge allocation is made.
                long gFileLen = new System.IO.FileInfo(filename).Length;
                bool gBad = false;
                tbyte= _mfu.ReadByte(MYREADSIZE);
                while(!gBad && tbyte.Length > 0) {
                    nt =0;
                    // len > 0 means the current record's text runs on from an earlier read; this
                    // finishes it before parsing the next header.
                    if(len >0) {
                         // nt is what remains of this read once the owed text is taken. Example: 2
                         // bytes owed and a 3-byte read give nt 1 > 0, so 2 bytes finish the text
                         // and header parsing starts at index 2.
                         nt = tbyte.Length - len;
                        if(nt > 0) {
                            if(gCopy == true) {
                                Buffer.BlockCopy(tbyte, 0, gDataT, mystr.Length - len, len);
                                if(ExactCmp(mystr, gDataT) == true) {
                                    gFound = true;
                                    break;
                                }
                            }
                            // point stands at the current record's text: it moves past the header when
                            // the header is read, and past the whole text, q bytes, once it is used.
                            point = point + q;
                            nt = len;
                            len = 0;
                        }
                        else if(nt <=0) {
                            // The whole read belongs to the text. Example: 5 owed and 3 read leave
                            // len at 2; when the owed count reaches exactly 0, the record is
                            // compared.
                            if(gCopy == true)
                                Buffer.BlockCopy(tbyte, 0, gDataT, mystr.Length - len, tbyte.Length);
                            len = len - tbyte.Length;
                            if(len == 0) {
                                if(ExactCmp(mystr, gDataT) == true) {
                                    gFound = true;
                                    break;
                                }
                                else {
                                    point = point + q;
                                }
                            }
                            tbyte= _mfu.ReadByte(MYREADSIZE);
                            continue;
                        }
                    }

                    // Gathers up to 4 header bytes; p survives across reads, so a header split over
                    // two 3-byte reads is still put together in order.
                    while(nt < tbyte.Length) {
                        // Example of a header split across reads: the first read fills tLen[0..2]
                        // and stops with p 3; on the next read only tLen[3] is taken from index 0,
                        // and the header is decoded.
                        if(p < 4 ) {
                            tLen [p] = tbyte[nt];
                            nt++;
                            p++;
                        }
                        if( p < 4 && nt < tbyte.Length) {
                            tLen [p] = tbyte[nt];
                            nt++;
                            p++;
                        } else if( nt >= tbyte.Length) {
                            break;
                        }
                        if( p < 4 && nt < tbyte.Length) {
                            tLen [p] = tbyte[nt];
                                nt++;
                                p++;
                        } else if( nt >= tbyte.Length) {
                            break;
                        }
                        if( p < 4 && nt < tbyte.Length) {
                          tLen [p] = tbyte[nt];
                          nt++;
                          p++;
                        } else if( nt >= tbyte.Length) {
                            break;
                        }
                        // After this step point stands at the first text byte, which is the byte
                        // MyDel overwrites.
                        point = point + 4;
                        p = 0;
                        // Decoded in machine byte order, the same order MyAdd's
                        // BitConverter.GetBytes used.
                        len = BitConverter.ToInt32(tLen, 0);
                        if(len < 0 || len > gFileLen) {
                            gBad = true;
                            break;
                        }
                        q = len;
                        gCopy = false;
                        // Only records as long as the query are copied for comparison; others are
                        // skipped by length alone.
                        if(len == mystr.Length) {
                            gCopy = true;
                            gDataT = new byte[len];
                        }
                        // The text runs past this read; len keeps the count still owed to the next
                        // read.
                        if((nt + len) > tbyte.Length) {
                            // Example: header ending at nt 1, a text length of 5 and a 3-byte read
                            // copy 2 bytes and leave len = 5 - 3 + 1 = 3 owed.
                            len = len - tbyte.Length + nt;
                            if(gCopy == true) {
                                Buffer.BlockCopy(tbyte,nt,gDataT, 0, tbyte.Length- nt);
                            }
                            break;
                        }  else {
                            if(gCopy ==true) {
                                Buffer.BlockCopy(tbyte, nt, gDataT, 0, len);
                                if(ExactCmp(mystr, gDataT) == true) {
                                    gFound = true;
                                    break;
                                }
                            }
                            // The whole text fits in this read, so point skips it and parsing
                            // continues at nt with the next header.
                            point = point + len;
                            nt = nt + len;
                            len = 0;
                        }
                    }
                    if(gFound == true) break;
                    tbyte= _mfu.ReadByte(MYREADSIZE);
                }

            
                // point still holds the matched text's start because the break happens before it
                // advances; the 0 written there makes ExactCmp reject this record from now on.
                if(gFound == true) {
                    _mfu.Seek(point);
                    gDataT = new byte[1];
                    gDataT[0] = 0;
                    _mfu.WriteByte(gDataT);
                }
            } finally {
                // Runs even when parsing throws, so the file is not left open.
                _mfu.Close();
            }
        }

        /// <summary>
        /// Starts a new personal search: resets both read offsets, then stores the query for KMP
        /// matching and as bytes for the length filter.
        /// </summary>
        public void MySearch(string filename, string query) {
            MyClose();
            _myfile = filename;
            _myquery = query;
            // Prepares the matcher with the query; GetMyData relies on this call having been made
            // first.
            _kmp.SetKeyWord(query);
            
            _myqbyte = Encoding.Default.GetBytes(query);
        }

        /// <summary>
        /// Returns up to 100 records that contain the query, or null; _mypos keeps the resume
        /// offset so later calls continue from there.
        /// </summary>
        public string[] GetMyData() {
           // Uses the same read-and-parse steps as MyDel, but advances _mypos instead of point and
           // gathers every match rather than stopping at the first.
           byte[] tbyte;
            byte[] gDataT =null;
            byte[] tLen = new byte[4];
            int len = -1;
            int nt;
            int p =0, q = 0;
            bool gCopy = false;

            string[] ret = new string[RESULTCNT];
            int  cnt = 0;

            FSUnit mfu = new FSUnit();
            mfu.Open(_myfile);
            long gFileLen = new System.IO.FileInfo(_myfile).Length;
            bool gBad = false;
            // Resumes where the last call stopped, or at 0 after MySearch or MyClose.
            mfu.Seek(_mypos);
            tbyte= mfu.ReadByte(MYREADSIZE);
            while(!gBad && tbyte.Length > 0) {
                nt =0;
                if(len >0) {
                     nt = tbyte.Length - len;
                    if(nt > 0) {
                        // _mypos is advanced only after a whole record is used, so a cut-off read
                        // resumes at a record boundary.
                        _mypos = _mypos + q;
                        if(gCopy) {
                            // q - len is how many text bytes were already copied. Example: q 5 and
                            // len 2 copy the last 2 bytes at offset 3.
                            Buffer.BlockCopy(tbyte, 0, gDataT, q -len, len);
                            if(_kmp.Search(gDataT)) {
                                    ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                                    cnt++;
                                    // This break leaves the outer loop directly. _mypos has
                                    // already moved past this record, so the next call starts at
                                    // the following one.
                                    if(cnt == RESULTCNT) break;
                            }
                        }
                        nt = len;
                        len = 0;
                    }
                    else if(nt <=0) {
                        if(gCopy)
                            Buffer.BlockCopy(tbyte, 0, gDataT, q - len, tbyte.Length);
                        len = len - tbyte.Length;
                        if(len == 0) {
                            _mypos = _mypos + q;
                            if(gCopy && _kmp.Search(gDataT)) {
                                ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                                cnt++;
                                if(cnt == RESULTCNT) break;
                            }
                        }
                        tbyte= mfu.ReadByte(MYREADSIZE);
                        continue;
                    }
                }
                while(nt < tbyte.Length) {
                    if(p < 4 ) {
                        tLen [p] = tbyte[nt];
                        nt++;
                        p++;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                        tLen [p] = tbyte[nt];
                        nt++;
                        p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                        tLen [p] = tbyte[nt];
                            nt++;
                            p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                      tLen [p] = tbyte[nt];
                      nt++;
                      p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    _mypos = _mypos + 4;
                    p = 0;
                    len = BitConverter.ToInt32(tLen, 0);
                    if(len < 0 || len > gFileLen) {
                        gBad = true;
                        break;
                    }
                    q = len;
                    gCopy = false;

                    // Records shorter than the query cannot contain it, so they are not copied.
                    if(len >= _myqbyte.Length) {
                        gCopy = true;
                        gDataT = new byte[len];
                    }
                    if((nt + len) > tbyte.Length) {
                        len = len - tbyte.Length + nt;
                        if(gCopy) {
                            Buffer.BlockCopy(tbyte,nt,gDataT, 0, tbyte.Length- nt);
                        }
                        break;
                    }  else {
                        _mypos = _mypos + q;
                        if(gCopy) {
                            Buffer.BlockCopy(tbyte, nt, gDataT, 0, q);
                            if(_kmp.Search(gDataT)) {
                                ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                                cnt++;
                                // This break leaves only the inner loop, and the check after it
                                // ends the outer loop.
                                if(cnt == RESULTCNT) break;
                            }
                        }
                        nt = nt + len;
                        len = 0;
                    }
                }
                if(cnt == RESULTCNT) break;
                tbyte= mfu.ReadByte(MYREADSIZE);
            }
            mfu.Close();
            // Trims the 100-slot buffer to the number of matches found.
            if(cnt > 0) {
                string[] stru = new string[cnt];
                for(int i=0;i < cnt ; i++) {
                    stru[i] = ret[i];
                }
                return stru;
            }
            return null;
        }

        /// <summary>
        /// When binit is true the listing restarts from offset 0; otherwise it continues where the
        /// last call stopped.
        /// </summary>
        public string[] GetMyShow(string filename, bool binit) {
            if (binit == true) {
                _myspos = 0;
            }
            return GetMyShow(filename);
        }

        /// <summary>
        /// Lists up to 100 records from _myspos onward, including deleted ones; returns null when
        /// none are left.
        /// </summary>
        public string[] GetMyShow(string filename) {
            // Uses the same parser as GetMyData but copies every record with no filter, and
            // advances _myspos.
            byte[] tbyte;
            byte[] gDataT =null;
            byte[] tLen = new byte[4];
            int len = -1;
            int nt;
            int p =0, q = 0;
            FSUnit mfu = new FSUnit();
            int cnt = 0;
            // Creates the file when it is missing, so a new empty file returns null rather than
            // failing to open.
            mfu.CheckOpen(filename);
            long gFileLen = new System.IO.FileInfo(filename).Length;
            bool gBad = false;
            string[] ret = new string[RESULTCNT];
            mfu.Seek(_myspos);
            tbyte= mfu.ReadByte(MYREADSIZE);
            while(!gBad && tbyte.Length > 0) {
                nt =0;
                if(len >0) {
                     nt = tbyte.Length - len;
                    if(nt > 0) {
                        _myspos = _myspos + q;
                            // Finishes a record whose text began in an earlier read; q - len is
                            // the offset already filled.
                            Buffer.BlockCopy(tbyte, 0, gDataT, q -len, len);
                            ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                            cnt++;
                            if(cnt == RESULTCNT) break;  
                        nt = len;
                        len = 0;
                    }
                    else if(nt <=0) {
                        Buffer.BlockCopy(tbyte, 0, gDataT, q - len, tbyte.Length);
                        len = len - tbyte.Length;
                        if(len == 0) {
                            _myspos = _myspos + q;
                            ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                            cnt++;
                            if(cnt == RESULTCNT) break;
                        }
                        tbyte= mfu.ReadByte(MYREADSIZE);
                        continue;
                    }
                }
                while(nt < tbyte.Length) {
                    if(p < 4 ) {
                        tLen [p] = tbyte[nt];
                        nt++;
                        p++;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                        tLen [p] = tbyte[nt];
                        nt++;
                        p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                        tLen [p] = tbyte[nt];
                            nt++;
                            p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    if( p < 4 && nt < tbyte.Length) {
                      tLen [p] = tbyte[nt];
                      nt++;
                      p++;
                    } else if( nt >= tbyte.Length) {
                        break;
                    }
                    _myspos = _myspos + 4;
                    p = 0;
                    len = BitConverter.ToInt32(tLen, 0);
                    if(len < 0 || len > gFileLen) {
                        gBad = true;
                        break;
                    }
                    q = len;
                    
                    // A new buffer for every record, so the strings already stored never share
                    // bytes. A 0-length record yields an empty string.
                    gDataT = new byte[len];
                   
                    if((nt + len) > tbyte.Length) {
                        len = len - tbyte.Length + nt;
                
                        Buffer.BlockCopy(tbyte,nt,gDataT, 0, tbyte.Length- nt); 
                        break;
                    }  else {
                        Buffer.BlockCopy(tbyte, nt, gDataT, 0, len);
                        // Moves _myspos past the record only once its text has been read in full.
                        _myspos = _myspos + len;
                        ret[cnt] = System.Text.Encoding.Default.GetString(gDataT);
                        cnt++;
                            if(cnt == RESULTCNT) break;   
                        nt = nt + len;
                        len = 0;
                    }
                }
                // Stops at 100 records; _myspos then points at the next unread record for the
                // following call.
                if(cnt == RESULTCNT) break;
                tbyte= mfu.ReadByte(MYREADSIZE);
            }
            mfu.Close();
            if(cnt > 0) {
                string[] stru = new string[cnt];
                for(int i=0;i < cnt ; i++) {
                    stru[i] = ret[i];
                }
                return stru;
            }
            return null;
        }



        /// <summary>
        /// Only resets the offsets; each personal-file method opens and closes its own FSUnit, so
        /// no file is held here.
        /// </summary>
        public void MyClose() {
            _mypos = 0;
            _myspos = 0;
        }
    }



}
