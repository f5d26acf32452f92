/*
 * Holds one sentence of up to 100 terms, each with an index number set during counting, and
 * serializes it. GetBytes writes the words in the layout that GSentence.GetReadBuf parses back.
 * GetIndexBytes writes each term's index number together with its group. GetTerm walks the terms
 * with a cursor, and GetPos and SetIndex use that cursor to attach an index to the term just read.
 */
using System;
using System.Collections.Generic;
using WeldeRia.UnitStream;
using WeldeRia.Analy;


namespace WeldeRia.Dictionary
{
    public class DSentence
    {   // 문장  
        private const int MAXTERM = 100;
        public DTerm[] _term;
        /// <summary>
        /// There is one slot per term, and -1 means the term has no index yet.
        /// </summary>
        public long[] _windex;
        public int  _len;

        private int  _pos;
        private int  _bsize;

        public DSentence()
        {
            _term  = new DTerm[MAXTERM];
            _windex = new long[MAXTERM];
            Reset();
        }

        /// <summary>
        /// Gives the slot of the term GetTerm last returned, or -1 while no term has been read
        /// since the cursor went back to 0.
        /// </summary>
        public int GetPos()
        {
            return _pos-1;
        }

        public void SetIndex(int pos, long index)
        {
            // A negative slot or a negative index is ignored, so a -1 from GetPos leaves the array
            // as it was.
            if(pos > -1 && index > -1)
            {
                _windex[pos] = index;
            }
        }
    
        public byte[] GetBytes()
        {
            int  size = 0;
            
            // Counts one count byte, one length byte per term, and the word bytes. For example,
            // words of 3 and 5 bytes give 8+2+1 = 11.
            size = _bsize+_len + 1;

            byte[] data = new byte[ size ];
            
            data[0] = (byte)_len;

            size = 1;

            for(int i=0;i<_len;i++)
            {
                data[size] = (byte)_term[i]._word.Length;
                size++;
                Buffer.BlockCopy(_term[i]._word, 0, data, size,_term[i]._word.Length);
                size += _term[i]._word.Length;
            }

            return data;
        }
        
        public byte[] GetIndexBytes()
        {
            // After one leading count byte, each term takes an encoded-length byte, a group byte
            // and its encoded index bytes, and size keeps the running total.
            int size=1;
            int p =0;
            int k = 1;
            byte[] csize = new byte[3000];

            csize[0] = (byte)_len;
             
            byte[] data;
            
            for(int i=0;i<_len;i++)
            {
                data = encoder.IEncodingByte((int)_windex[i]);
                p = data.Length;
                csize[k] = (byte)p;
                k++;
                csize[k] = _term[i]._group;
                k++;
                Buffer.BlockCopy(data,0,csize,k,p);
                k+=p; 
                size = size + p + 2;
            }

            // A sentence with no terms gives null, not a one-byte array.
            if(size == 1)
            {
                return null;
            }

            byte[] ssize = new byte[size];

            Buffer.BlockCopy(csize,0,ssize,0,size);

            return ssize;
        }

        public void Add(byte[] word)
        {
            // Terms past MAXTERM are dropped without notice.
            if(MAXTERM > _len)
            {
                _term[_len] = new DTerm(word);
                _len++;

                _bsize +=  word.Length;
            }
        }

        /// <summary>
        /// The term array keeps room for MAXTERM terms, so Add may follow; _windex is not copied.
        /// </summary>
        public void Copy(DSentence tsent)
        {
            _term = new DTerm[MAXTERM];
            _len = tsent._len;
            _pos  = 0;
            _bsize = 0;

            for(int i=0;i<tsent._len;i++)
            {
                _term[i] =  new DTerm(tsent._term[i]._word);
                _bsize += _term[i]._word.Length;
            }
        }

        public DTerm GetTerm()
        {
            if( _len > 0 && _len > _pos )
            {
                _pos++;
                return _term[_pos-1];
            }
            return null;
        }
        
        public void ResetSeek()
        {
            _pos = 0;
        }

        /// <summary>
        /// Terms stay in the array; _len and _bsize going back to 0 is enough for them to be
        /// overwritten. The indexes go back to -1, since a term of the next sentence may get none.
        /// </summary>
        public void Reset()
        {
            _len = 0;
            _bsize = 0;
            for(int i=0;i< MAXTERM; i++)
            {
                _windex[i] = -1;
            }
        }

        public void Show()
        {
            for(int i=0;i<_len;i++)
            {
                for(int k=0;k<_term[i]._word.Length;k++)
                {
                    Console.Write(_term[i]._word[k] + " ");
                }
                Console.WriteLine(" : " +_windex[i]);
            }
        }
    }
}
