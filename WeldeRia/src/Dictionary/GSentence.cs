/*
 * Moves sentences in both directions through one file named _tsentence. On the write side, Add
 * copies sentences into memory, and when memory is full AddFs spills them to the file. On the read
 * side, GetReadBuf fills a second array from the file, parsing the DSentence.GetBytes layout
 * through a byte queue so that a record may span two reads. GetTerm, GetPos, SetIndex and NextSen
 * then walk that array one sentence at a time. Only AddFs writes sentences held in memory, so
 * Submit or AddFs must run before reading for those sentences to be seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeldeRia.UnitStream;
using WeldeRia.Indexer;
using WeldeRia.store;

namespace WeldeRia.Dictionary
{
    public class GSentence
    {   // GROUP  문장   
        private const int STEP_INIT = 0;
        private const int STEP_READ = 1;
        private const int STEP_LEN  = 2;
        private const int STEP_BLEN = 3;
        private const int STEP_SEN  = 4;
        private const int STEP_END  =-1;

        /// <summary>
        /// Sets the number of bytes asked for in each file read; the constructors make both
        /// sentence arrays twice this size.
        /// </summary>
        public int READSIZE = 100000;
        
        public ulong _size;

        /// <summary>
        /// Counts the sentences now in the write array.
        /// </summary>
        public ulong _mlen;
        /// <summary>
        /// Counts the sentences the last GetReadBuf put in the read array.
        /// </summary>
        public ulong _mrlen;
        /// <summary>
        /// Counts every sentence passed to Add, including any spilled or dropped.
        /// </summary>
        public ulong _len;

        /// <summary>
        /// When false, Add drops sentences once the write array is full instead of spilling them.
        /// </summary>
        private bool _fflag;
        private DSentence[] _sens;
        private DSentence[] _rsens;
        /// <summary>
        /// This cursor into the read array is shared by GetTerm, GetPos, SetIndex, GetDSen and
        /// NextSen.
        /// </summary>
        private int _pos;

        private FSBinary _fs;
        private FSBinary _rfs;

        private QBlock _qb;
        
        public GSentence()
        {
            // For example, 50000 bytes per read gives arrays of 100000 sentences and a queue built
            // with 100000.
            ulong size = 50000;
            READSIZE = (int)size;
            Init(size * 2);
        }

        public GSentence(ulong size)
        {
            READSIZE = (int)size;
            Init(size * 2);
        }
        
        public void Init(ulong size)
        {
            _size = size;
            _fflag = true;
            _sens = new DSentence[_size];
            _rsens = new DSentence[_size];
            _mlen = 0;
            _mrlen = 0;
            _len = 0;
            _pos = 0;
            _qb = new QBlock(READSIZE * 2);
        }
        
        public void SetFFlag(bool fflag)
        {
            _fflag = fflag;
        }

        public void ResetPos()
        {
            _pos = 0;
        }

        public void AddMem(DSentence sen)
        {
            _sens[_mlen] = new DSentence();
            _sens[_mlen].Copy(sen);
            _mlen++;
        }

        public void Add(DSentence sen)
        {
            // A full array is written out and emptied first, so the new sentence goes into slot 0.
            if(_size > _mlen)
            {
                AddMem(sen);
            }
            else if(_fflag)
            {
                AddFs();
                AddMem(sen);
            }
            _len++;
        }
        
        public void AddRbuf(DSentence sen)
        {
            if(_size > _mrlen)
            {
                _rsens[_mrlen] = new DSentence();
                _rsens[_mrlen].Copy(sen);
                _mrlen++;
            }
        }

        public void AddFs()
        {
            // The file is opened with true, the flag FSUnit.Create passes, on the first spill
            // after construction or after Close. Later spills write through the same handle.
            if(_fs == null)
            {
                _fs = new FSBinary("_tsentence",true);
            }
            
            byte[] data;
            for(ulong i=0; i < _mlen;i++)
            {
                data = _sens[i].GetBytes();
                _fs.Write(data);
            }
            _mlen = 0;
        }

        /// <summary>
        /// Acts on the current read sentence; once the cursor passes _mrlen, the call does nothing.
        /// </summary>
        public void SetIndex(int pos, long index)
        {
            if((ulong)_pos < _mrlen)
            {
                _rsens[_pos].SetIndex(pos,index);
            }
        }

        /// <summary>
        /// Clears the write-side counters and closes the writer, but keeps the read array and its
        /// count.
        /// </summary>
        public void Reset()
        {
            _mlen = 0;
            _pos = 0;
            _len = 0;
            Close();
        }

        public void Submit()
        {
            AddFs();
            Close();
        }

        /// <summary>
        /// The handle is dropped too, so the next spill starts the file afresh.
        /// </summary>
        public void Close()
        {
            if(_fs != null)
            {
                _fs.Close();
                _fs = null;
            }
        }
        
        public void RClose()
        {
            if(_rfs != null)
            {
                _rfs.Close();
            }
        }
        
        public DTerm GetTerm()
        {
            if((ulong)_pos < _mrlen)
            {
                return _rsens[_pos].GetTerm();
            }
            return null;
        }

        public void NextSen()
        {
            _pos++;
        }

        /// <summary>
        /// Ends the parse when the last read returned no bytes and either the queue is empty or
        /// the next step would read again; with bytes still queued, parsing goes on.
        /// </summary>
        public int isStepEnd(byte[] data, int step)
        {
            if(data.Length < 1 && (_qb._len == 0 || step == STEP_READ))
            {
                return STEP_END;
            }
            return step;
        }

        /// <summary>
        /// True only when the last read was empty and the queue holds nothing; GetReadBuf uses this
        /// test to return false.
        /// </summary>
        public bool isSenEnd(byte[] data)
        {
            if(data.Length < 1 && _qb._len == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when the read gives no bytes and none are queued; otherwise it
        /// returns true after parsing _mrlen sentences. It stops early once _size sentences are in
        /// and leaves the remaining bytes in the queue for the next call.
        /// </summary>
        public bool GetReadBuf()
        {
            // step is the current state, and nstep is the state to go back to after STEP_READ
            // refills the queue.
            int  step = STEP_INIT;
            int  nstep = STEP_LEN;
            byte[] data = null;
            byte[] temp;
            byte n=0;
            byte s=0;
            int  i=0;
            ulong k=0;
            DSentence tsen = new DSentence();

            // The previous buffer is thrown away and the cursor starts again at 0.
            _mrlen = 0;
            _pos = 0;

            if(_rfs == null)
            {
                _rfs = new FSBinary("_tsentence",false);
            }
            data = _rfs.Read(READSIZE); 
            if (!isSenEnd(data))
            {
                do
                {
                    switch (step)
                    {
                        case STEP_INIT:
                            if (data.Length > 0)
                            {
                                _qb.Add(data);
                            }
                            step = nstep;
                            break;
                        case STEP_READ:
                            data = _rfs.Read(READSIZE);
                            _qb.Add(data);
                            step = nstep;
                            break;
                        // A record starts with its term count s and the first word's length n. For
                        // example, the bytes 2,3,'c','a','t',1,'a' give s 2 and n 3, then STEP_SEN
                        // takes 'cat'. STEP_BLEN then takes the length 1 and STEP_SEN takes 'a',
                        // which completes the sentence.
                        case STEP_LEN:
                            if (_qb._len > 1)
                            {
                                temp = _qb.Take(2);
                                s = temp[0];
                                n = temp[1];
                                step = STEP_SEN;
                            }
                            else
                            {
                                step = STEP_READ;
                                nstep = STEP_LEN;
                                step = isStepEnd(data, step);
                            }
                            break;
                        case STEP_BLEN:
                            if (_qb._len > 0)
                            {
                                temp = _qb.Take(1);
                                n = temp[0];
                                step = STEP_SEN;
                            }
                            else
                            {
                                step = STEP_READ;
                                nstep = STEP_BLEN;
                                step = isStepEnd(data, step);
                            }

                            break;
                        case STEP_SEN:
                            if (_qb._len >= n)
                            {
                                temp = _qb.Take(n);
                                tsen.Add(temp);
                                i++;

                                // When the sentence is complete, tsen is copied into the read
                                // array, so it can be reset and reused for the next one.
                                if (i == s)
                                {
                                    AddRbuf(tsen);
                                    i = 0;
                                    tsen.Reset();
                                    k++;
                                    step = STEP_LEN;
                                    // Stopping at _size keeps k within the read array, so AddRbuf
                                    // never drops a parsed sentence.
                                    if (k == _size)
                                    {
                                        return true;
                                    }
                                }
                                else
                                {
                                    step = STEP_BLEN;
                                }
                            }
                            else
                            {
                                // With too few bytes for the word, more is read and STEP_SEN is
                                // tried again with the same n.
                                step = STEP_READ;
                                nstep = STEP_SEN;
                            }
                            // STEP_END is reached when the final read was empty and the queue is
                            // drained or too short, so a record cut off by the end of the file is
                            // dropped.
                            step = isStepEnd(data, step);
                            break;
                    }
                } while (step != STEP_END);
            }
            else
            {
                return false;
            }
            return true;
        }
        
        public DSentence GetDSen()
        {
            if((ulong)_pos < _mrlen)
            {
                return _rsens[_pos];
            }
            return null;
        }
         
        /// <summary>
        /// Gives the slot of the last term read from the current sentence, or -1 once every read
        /// sentence has been passed.
        /// </summary>
        public int GetPos()
        {
            if((ulong)_pos < _mrlen)
            {
                return _rsens[_pos].GetPos();
            }
            return -1;
        }

        public void Show()
        {
            Console.WriteLine("Show GSentence");
            for(ulong i=0;i<_mlen;i++)
            {
                Console.WriteLine(i + " sentence");
                _sens[i].Show();
            }
        }

        public void RShow()
        {
            Console.WriteLine("Show Read Buf");
            for(ulong i=0;i<_mrlen;i++)
            {
                Console.WriteLine(i +" sentence=============\n");
                _rsens[i].Show();
            }
        }
    }
}
