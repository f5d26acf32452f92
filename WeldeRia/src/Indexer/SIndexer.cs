/*
 * Builds an index from a byte stream. Make reads the attached unit in large chunks and parses
 * them, then counts the parsed sentences into a WIndexer built over the same unit. Make(bool,
 * string) can first split a file with SeparateMake and then indexes the letter part left under the
 * original name. A unit must be attached through the constructor, CatUnit or CreateUnit before
 * Make or NewRIndex.
 */
using WeldeRia.Analy;
using WeldeRia.Dictionary;
using WeldeRia.UnitStream;

namespace WeldeRia.Indexer {
    public class SIndexer {
        const int IREADSIZE = 9000000;
        UnitI   _unit;
        WIndexer _windex;
        public SIndexer() {
        }

        public void Make() {
            iParser iP = new iParser();
            iCounter iC = new iCounter();
            if(_unit != null) {
                byte[] gTemp = _unit.ReadByte(IREADSIZE);
                    // An empty array ends the stream; pflush is called once after the last chunk
                    // and before GetSen.
                    while(gTemp.Length > 0) {
                        iP.parse(gTemp);
                        gTemp = _unit.ReadByte(IREADSIZE);
                   }
                   iP.pflush();
                   GSentence gSen = iP.GetSen();
                    _windex = new WIndexer(_unit);
                    iC.Counting(gSen, _windex);
            }
        }

        /// <summary>
        /// Renames the file to name.org and rewrites it line by line. Bytes from the first ASCII
        /// letter on a line go to a new file under the original name until a two-byte high pair
        /// appears. The pair and the rest of that line go to name.kor instead.
        /// </summary>
        public void SeparateMake(string filename) {
            string gOrgFile = filename+".org";
            string gTrFile = filename+".kor";
            bool gKorean = false;
            bool gKorLead = false;
            byte[] gbuf;
            byte[] gWtmp = new byte[1];
            byte[] gKorChar = new byte[2];
            if(System.IO.File.Exists(filename)) {
                System.IO.File.Move(filename, gOrgFile);
            }
            FSUnit fsOri = new FSUnit();
            
            FSUnit fsTr = new FSUnit();
            FSUnit fsEn = new FSUnit();
            bool binitEn = false;;
            try {
                fsTr.Create(gTrFile);
                fsEn.Create(filename);
                fsOri.Open(gOrgFile);
                gbuf = fsOri.ReadByte(40000);
                while(gbuf.Length > 0) {
                   for(int i=0;i < gbuf.Length;i++) {
                    // A newline resets all state, and it is copied to both outputs only if the
                    // line had a letter, so lines without one produce nothing.
                    if(gbuf[i] == 10) {
                        if(binitEn) {
                            gWtmp[0] = 10;
                            fsTr.WriteByte(gWtmp);
                            fsEn.WriteByte(gWtmp);
                        }
                        binitEn = false;
                        gKorean = false;
                        gKorLead = false;
                    }
                    else if(gKorean == false && gbuf[i] >= 161 && gbuf[i] <= 254) { 
                        // A lead byte must be in 176–200, and the next byte in 161–254 completes
                        // the pair; any other high byte cancels a pending lead. Example: a letter
                        // followed by 176,161 writes 176,161 to .kor.
                        if(gKorLead == false && gbuf[i] >=176 && gbuf[i] <= 200) {   
                              gKorChar[0] = gbuf[i];
                              gKorLead = true;
                        } 
                        else if(gKorLead == true) {
                            // Without an earlier letter the pair is dropped, yet the line is still
                            // marked, so its remaining bytes go to neither file.
                            if(binitEn == true) {
                              gKorChar[1] = gbuf[i];
                              fsTr.WriteByte(gKorChar);
                            }
                            gKorean = true;
                        }
                        else {
                            gKorLead = false;
                        }
                    }   
                    else if( gKorean == true && gbuf[i] != 13) {
                        if(binitEn != false) {
                            gWtmp[0] = gbuf[i];
                            fsTr.WriteByte(gWtmp);
                        }
                    }
                    else if( gbuf[i] != 13 && gKorean == false ) {
                       // Only ASCII letters start English output; bytes such as spaces or digits
                       // before the first letter are discarded.
                       if((gbuf[i] > 64 && gbuf[i] < 91) || (gbuf[i] > 96 && gbuf[i]< 123)) {
                            gWtmp[0] = gbuf[i];
                            fsEn.WriteByte(gWtmp);
                            binitEn = true;
                       }
                       else if(binitEn == true) {
                            gWtmp[0] = gbuf[i];
                            fsEn.WriteByte(gWtmp);
                       }
                    }
                   }
                   gbuf = fsOri.ReadByte(40000);
                }
            } finally {
                fsEn.Close();
                fsTr.Close();
                fsOri.Close();
            }
        }

        /// <summary>
        /// CreateUnit does nothing if a unit is already attached, in which case the split file is
        /// not the one indexed.
        /// </summary>
        public void Make(bool kor, string filename) {
            if(kor == true) {
                SeparateMake(filename);
            }
            CreateUnit(filename);    
            Make();
        }

        public void CreateUnit(string filename) {
            if(_unit == null) {
                FSUnit nfsu = new FSUnit();
                nfsu.Open(filename);
                CatUnit(nfsu);
            }
        }

        public void Close() {
            if(_unit != null) _unit.Close();
        }

        public RIndexer NewRIndex(string filename) {
            return new RIndexer(_unit.NewOpen(filename));
        }

        public SIndexer(UnitI tunit) {
            CatUnit(tunit);
        }

        public void CatUnit(UnitI tunit) {
            _unit = tunit;
        }
    }
}
