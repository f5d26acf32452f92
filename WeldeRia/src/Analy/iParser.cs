/*
 * Splits a raw byte stream into words and sentences: a space ends a word, a newline ends a
 * sentence, letters and a few punctuation bytes are kept, and every other byte is dropped. PutByte
 * collects the current word in _tbuf, each finished word is added to _sen, and each finished
 * nonempty sentence is added to _gsen before _sen is reset. The partial word and sentence survive
 * between parse calls, so input can arrive in chunks. pflush must be called after the last chunk
 * to push what is left and submit the collection.
 */
using System;
using WeldeRia.Dictionary;


namespace WeldeRia.Analy
{
    public class iParser
    {
        private const byte _term = 0x20;
        private const byte _endterm = 0x0a;
        private GSentence _gsen;
        private DSentence _sen;
        private byte[] _tbuf;
        private int _tpos;
        private ulong _size;
        private uint TBUFSIZE = 100;

        public iParser()
            : base()
        {
            _size = 30000;
            _gsen = new GSentence(this._size);
            this._sen = new DSentence();
            this._tbuf = new byte[TBUFSIZE];
            this._tpos = 0;
        }

        public iParser(ulong sensize)
        {
            this._size = sensize;
            _gsen = new GSentence(this._size);
            this._sen = new DSentence();
            this._tbuf = new byte[TBUFSIZE];
            this._tpos = 0;
        }

        /// <summary>
        /// Drops a half-built word and sentence but keeps every sentence already added to _gsen.
        /// </summary>
        public void ResetParse()
        {
            this._tpos = 0;
            this._sen.Reset();
        }

        /// <summary>
        /// Returns true if this chunk held at least one newline, even when that line had no words.
        /// </summary>
        public bool parse(byte[] data)
        {
            byte[] t_buf;
            bool isLine = false;
            Console.WriteLine("parse start");
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == _term)//space  
                {
                    // Consecutive spaces leave _tpos at 0, so no empty words are added.
                    if (_tpos > 0)
                    {
                        t_buf = new byte[_tpos];
                        Buffer.BlockCopy(_tbuf, 0, t_buf, 0, _tpos);
                        _sen.Add(t_buf);
                    }
                    _tpos = 0;
                }
                else if (data[i] == _endterm)//line-end  
                {
                    isLine = true;
                    if (_tpos > 0)
                    {
                        t_buf = new byte[_tpos];
                        Buffer.BlockCopy(_tbuf, 0, t_buf, 0, _tpos);
                        _sen.Add(t_buf);
                    }

                    // An empty line adds nothing to _gsen.
                    if (_sen._len > 0)
                    {
                        this._gsen.Add(_sen);
                    }
                    _tpos = 0;
                    this._sen.Reset();
                    _tpos = 0;
                }//a - z, A - Z
                else if ((data[i] > 0x60 && data[i] < 0x7b) || (data[i] > 0x40 && data[i] < 0x5b))
                {
                    PutByte(data[i]);
                }
                else if (data[i] == 0x2e || data[i] == 0x3f || data[i] == 0x2c || data[i] == 0x21 || data[i] == 0x60 || data[i] == 0x27)
                {
                    PutByte(data[i]);
                }
            }
            Console.WriteLine("parse End");
            return isLine;
        }
       
        private void PutByte(byte b)
        {
            // Doubles the buffer when it is full, so a word longer than the initial 100 bytes
            // still fits.
            if (_tpos >= _tbuf.Length)
            {
                Array.Resize(ref _tbuf, _tbuf.Length * 2);
            }
            _tbuf[_tpos] = b;
            _tpos++;
        }

        public void pflush()
        {
            if (_tpos > 0)
            {
                byte[] t_buf = new byte[_tpos];
                Buffer.BlockCopy(_tbuf, 0, t_buf, 0, _tpos);
                _sen.Add(t_buf);
            }
            // The last words may already be in the sentence when the text ends with a space.
            if (_sen._len > 0)
            {
                _gsen.Add(_sen);
            }
            // Submit runs even when nothing was pending.
            _gsen.Submit();
        }

        public GSentence GetSen()
        {
            return _gsen;
        }
    }
}
