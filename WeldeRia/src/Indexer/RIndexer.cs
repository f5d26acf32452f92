using System.Collections.Generic;
using System.IO;
using WeldeRia.Analy;
using WeldeRia.Dictionary;
using WeldeRia.store;
using WeldeRia.UnitStream;

namespace WeldeRia.Indexer
{
    /// <summary>
    /// Reads what WIndexer and SIndexer wrote: looks words up in a ".index" unit, and walks a
    /// ".sen" unit record by record, holding the sentences a query or a block move asks for.
    /// </summary>
    public class RIndexer
    {
        const int READSIZE = 40000;
        const int RESULTCNT = 100;

        private UnitI _unit;
        private QBlock _qb;
        // _pos is the offset of the next byte to read; _sent the number of the record (or line)
        // last read, counted from 1.
        private int _pos;
        private int _sent;

        private int _rpoint;
        private int _rlen;
        private int[] _rindex;
        private byte[] _rgroup;

        // A sentence matches when every (group, index) pair of the query stands in it.
        private int[] _qindex;
        private byte[] _qgroup;
        private int _list;
        private int _prehit;

        private CTerm _term;
        private int _tindex;

        // Where the next Korean search reads in the .kor file, and where each page it gave began.
        private int _kpoint;
        private int _kline;
        private List<int[]> _kpages;

        private WSentence[] _wsents;
        public int _wlen;
        public int _rcount;
        public int _count;

        public RIndexer(UnitI unit)
        {
            _unit = unit;
            _qb = new QBlock(READSIZE * 2);
            _rindex = new int[256];
            _rgroup = new byte[256];
            _kpages = new List<int[]>();
            _wsents = new WSentence[0];
        }

        /// <summary>
        /// The word's index in its group, compared without case, or -1; _count gets the number of
        /// sentences that hold it.
        /// </summary>
        public int GetIndex(byte[] word)
        {
            CTerm query = new CTerm(new DTerm(word));
            Seek(0);
            _term = null;
            _count = 0;
            while (NextTerm())
            {
                if (query.Equal(_term))
                {
                    _count = _term._cnt;
                    return _tindex;
                }
            }
            return -1;
        }

        /// <summary>
        /// A sentence that holds all the words holds the rarest one, so _count is the smallest of
        /// their counts.
        /// </summary>
        public int[] GetMIndex(byte[][] words, int len)
        {
            int[] mindex = new int[len];
            int count = int.MaxValue;
            for (int i = 0; i < len; i++)
            {
                mindex[i] = GetIndex(words[i]);
                count = System.Math.Min(count, _count);
            }
            _count = count;
            return mindex;
        }

        public void ParsingSen(int index, int count)
        {
            BeginSearch(0);
        }

        public void ParsingSen(int index, int count, byte group)
        {
            MParsingSen(new int[] { index }, count, new byte[] { group });
        }

        public void MParsingSen(int[] mindex, byte[] mgroup)
        {
            MParsingSen(mindex, RESULTCNT, mgroup);
        }

        public void MParsingSen(int[] mindex, int count, byte[] mgroup)
        {
            _qindex = mindex;
            _qgroup = mgroup;
            _list = count;
            BeginSearch(0);
        }

        /// <summary>
        /// The point may come from another reader on the same file, so the records before it are
        /// counted again to number the ones after it.
        /// </summary>
        public void BeginSearch(int point)
        {
            Seek(0);
            _sent = 0;
            while (_pos < point && ReadSen())
            {
            }
            _prehit = point;
            _rcount = 0;
        }

        /// <summary>
        /// Goes on from where the reader stands until _list hits are held or the file ends.
        /// </summary>
        public void InitSen()
        {
            Hold(_list);
            while (_wlen < _list && ReadSen())
            {
                if (Match())
                {
                    HoldSen();
                    _prehit = _rpoint;
                    _rcount++;
                }
            }
        }

        public void InitMSen()
        {
            InitSen();
        }

        public int GetPoint()
        {
            return _pos;
        }

        /// <summary>
        /// The held words are taken in group-then-index order, the .index file's own order, so
        /// one pass over the file gives them all their bytes.
        /// </summary>
        public void SetSen(string indexFile)
        {
            int words = 0;
            for (int i = 0; i < _wlen; i++)
            {
                words += _wsents[i]._len;
            }
            QOrdRef order = new QOrdRef(words);
            for (int i = 0; i < _wlen; i++)
            {
                for (int k = 0; k < _wsents[i]._len; k++)
                {
                    order.Add(_wsents[i]._word[k]);
                }
            }

            RIndexer index = new RIndexer(_unit.NewOpen(indexFile));
            Word word = order.Take();
            while (word != null && index.NextTerm())
            {
                while (word != null && word._group == index._term._term._group && word._windex == index._tindex)
                {
                    word.InitWord(index._term._term._word);
                    word = order.Take();
                }
            }
            index.Close();
        }

        public WSentence[] GetWSen()
        {
            return _wsents;
        }

        /// <summary>
        /// Counts over the whole file and puts the reader back where it stood.
        /// </summary>
        public int RealCount()
        {
            int point = _pos;
            int sent = _sent;
            int count = 0;
            Seek(0);
            while (ReadSen())
            {
                if (Match())
                {
                    count++;
                }
            }
            Seek(point);
            _sent = sent;
            return count;
        }

        /// <summary>
        /// Line N of name.kor is the Korean half of sentence N. The sentences come in file order,
        /// so one pass over the lines serves them all; Script data has no .kor file.
        /// </summary>
        public void Translate(string name, WSentence[] wsen, int len)
        {
            if (len == 0 || !File.Exists(name + ".kor"))
            {
                return;
            }
            RIndexer kor = new RIndexer(_unit.NewOpen(name + ".kor"));
            byte[] line;
            int i = 0;
            while (i < len && (line = kor.ReadLine()) != null)
            {
                while (i < len && wsen[i]._sentence == kor._sent)
                {
                    wsen[i].initTranslate(line);
                    i++;
                }
            }
            kor.Close();
        }

        public void FindCntSents(int wcnt)
        {
            Hold(RESULTCNT);
            while (_wlen < RESULTCNT && ReadSen())
            {
                if (_rlen == wcnt)
                {
                    HoldSen();
                }
            }
        }

        public void ResetCurBuf()
        {
            _kpoint = 0;
            _kline = 0;
            _kpages.Clear();
        }

        /// <summary>
        /// The numbers of the next lines of name.kor, up to 100, that hold str in the default
        /// encoding; the next call goes on after them. A call that finds none is no page.
        /// </summary>
        public int[] GetSemIndex(string name, string str)
        {
            List<int> lines = new List<int>();
            if (!File.Exists(name + ".kor"))
            {
                return lines.ToArray();
            }
            rkmp kmp = new rkmp();
            kmp.SetKeyWord(str);
            RIndexer kor = new RIndexer(_unit.NewOpen(name + ".kor"));
            kor.Seek(_kpoint);
            kor._sent = _kline;
            byte[] line;
            while (lines.Count < RESULTCNT && (line = kor.ReadLine()) != null)
            {
                if (kmp.Search(line))
                {
                    lines.Add(kor._sent);
                }
            }
            if (lines.Count > 0)
            {
                _kpages.Add(new int[] { _kpoint, _kline });
                _kpoint = kor._pos;
                _kline = kor._sent;
            }
            kor.Close();
            return lines.ToArray();
        }

        /// <summary>
        /// Drops the last page given and the one before it, so that the next GetSemIndex gives
        /// that one again.
        /// </summary>
        public bool SetPreSem()
        {
            int n = _kpages.Count;
            if (n < 2)
            {
                _wlen = 0;
                return false;
            }
            _kpoint = _kpages[n - 2][0];
            _kline = _kpages[n - 2][1];
            _kpages.RemoveRange(n - 2, 2);
            return true;
        }

        /// <summary>
        /// Holds the sentences with these numbers, in file order, each with its Korean line.
        /// </summary>
        public void SelSents(int[] numbers)
        {
            Hold(numbers.Length);
            BeginSearch(0);
            while (_wlen < numbers.Length && ReadSen())
            {
                if (_sent == numbers[_wlen])
                {
                    HoldSen();
                }
            }
            string name = _unit.GetFilename();
            Translate(name.Substring(0, name.Length - ".sen".Length), _wsents, _wlen);
        }

        public void CheckOpen()
        {
            _unit.Open();
            Seek(_pos);
        }

        /// <summary>
        /// Holds the sentences from prepoint up to and with the one at point, the last 100 when
        /// there are more. Only the last one's number is known, so the others count down from it.
        /// </summary>
        public void SeekSents(int prepoint, int point, int sentence)
        {
            Queue<WSentence> sents = new Queue<WSentence>();
            Seek(prepoint);
            while (_pos <= point && ReadSen())
            {
                sents.Enqueue(NewSen());
                if (sents.Count > RESULTCNT)
                {
                    sents.Dequeue();
                }
            }
            _wsents = sents.ToArray();
            _wlen = _wsents.Length;
            for (int i = 0; i < _wlen; i++)
            {
                _wsents[i].AddSentence(sentence - _wlen + 1 + i);
            }
            _sent = sentence;
        }

        /// <summary>
        /// Holds up to count sentences after the one at point, whose number is sentence.
        /// </summary>
        public void SeekLineSents(int point, int sentence, int count)
        {
            Hold(count);
            Seek(point);
            ReadSen();
            _sent = sentence;
            while (_wlen < count && ReadSen())
            {
                HoldSen();
            }
        }

        /// <summary>
        /// Moves past the last of the sentences; the array stays the caller's.
        /// </summary>
        public void SetPointSent(WSentence[] sents, int len)
        {
            if (len == 0)
            {
                return;
            }
            Seek(sents[len - 1]._point);
            ReadSen();
            _sent = sents[len - 1]._sentence;
        }

        public void Close()
        {
            _unit.Close();
        }

        private void Seek(int point)
        {
            _unit.Seek(point);
            _qb.Clear();
            _pos = point;
        }

        /// <summary>
        /// Reads are queued only while the queue is short of n, so it never outgrows its size.
        /// Returns null at the end of the file.
        /// </summary>
        private byte[] Take(int n)
        {
            byte[] data;
            while (_qb._len < n && (data = _unit.ReadByte(READSIZE)).Length > 0)
            {
                _qb.Add(data);
            }
            data = _qb.Take(n);
            if (data != null)
            {
                _pos += n;
            }
            return data;
        }

        /// <summary>
        /// A .sen record: [term count s], then s times [index length p][group][index, p bytes].
        /// </summary>
        private bool ReadSen()
        {
            _rpoint = _pos;
            byte[] data = Take(1);
            if (data == null)
            {
                return false;
            }
            _rlen = data[0];
            for (int k = 0; k < _rlen; k++)
            {
                data = Take(2);
                _rgroup[k] = data[1];
                _rindex[k] = encoder.IDecodeByte(Take(data[0]), data[0]);
            }
            _sent++;
            return true;
        }

        /// <summary>
        /// An .index term: [word length][count length][count][word]. There is no group marker:
        /// the group comes from the word, and the index counts up from 0 inside the group.
        /// </summary>
        private bool NextTerm()
        {
            byte[] len = Take(2);
            if (len == null)
            {
                return false;
            }
            int cnt = encoder.IDecodeByte(Take(len[1]), len[1]);
            CTerm term = new CTerm(new DTerm(Take(len[0])));
            term._cnt = cnt;
            _tindex = (_term != null && _term._term._group == term._term._group) ? _tindex + 1 : 0;
            _term = term;
            return true;
        }

        private byte[] ReadLine()
        {
            MemoryStream line = new MemoryStream();
            byte[] data;
            while ((data = Take(1)) != null && data[0] != 10)
            {
                line.WriteByte(data[0]);
            }
            if (data == null && line.Length == 0)
            {
                return null;
            }
            _sent++;
            return line.ToArray();
        }

        private bool Match()
        {
            for (int q = 0; q < _qindex.Length; q++)
            {
                int k = 0;
                while (k < _rlen && (_rgroup[k] != _qgroup[q] || _rindex[k] != _qindex[q]))
                {
                    k++;
                }
                if (k == _rlen)
                {
                    return false;
                }
            }
            return true;
        }

        private WSentence NewSen()
        {
            WSentence wsen = new WSentence(_rlen);
            for (int k = 0; k < _rlen; k++)
            {
                wsen.AddIndex(_rindex[k]);
                wsen.AddGroup(_rgroup[k]);
                wsen.Next();
            }
            wsen.AddPoint(_rpoint, _prehit);
            wsen.AddSentence(_sent);
            return wsen;
        }

        private void Hold(int size)
        {
            _wsents = new WSentence[size];
            _wlen = 0;
        }

        private void HoldSen()
        {
            _wsents[_wlen] = NewSen();
            _wlen++;
        }
    }
}
