/*
 * Keeps a fixed-capacity list of distinct CTerm entries found by linear search; Add either updates
 * a matching entry or appends a copy.
 */
using System;
namespace WeldeRia.Dictionary
{
    public class GTerm
    {
        private long _size;
        public CTerm[] _cterm;
        public long _len;
        public GTerm()
        {
            this._size = 1000000;
            this._cterm = new CTerm[this._size];
        }

        public GTerm(long size)
        {
            this._size = size;
            this._cterm = new CTerm[this._size];
        }

        /// <summary>
        /// On a match, it stores sent and calls Count only when sent differs from the value last
        /// stored on that entry, so repeated adds with the same sent call Count once. A new term is
        /// copied into a fresh CTerm, so the caller's object can be reused. The result is the
        /// entry's index, or -1 when the list is full.
        /// </summary>
        public long Add(CTerm cterm, long sent)
        {
            long index = Equal(cterm);
            if (index > -1)
            {
                if (sent != _cterm[index]._sent)
                {
                    this._cterm[index]._sent = sent;
                    this._cterm[index].Count();
                }
                return index;
            }
            
            if (_size > _len)
            {
                this._cterm[this._len] = new CTerm();
                this._cterm[this._len].Copy(cterm);
                this._len++;
                return this._len -1;
            }
            return -1;
        }

        public long Equal(CTerm cterm)
        {
            for (long i = 0; i < _len; i++)
            {
                if (cterm.Equal(this._cterm[i]))
                    return i;
            }
            return -1;
        }

        public void Show()
        {
            for (int i = 0; i < _len; i++)
            {
                for (int j = 0; j < _cterm[i]._term._word.Length; j++)
                {
                    // Prints the word as decimal byte values, not as text.
                    Console.Write(_cterm[i]._term._word[j] + " ");
                }
                Console.Write(":" + _cterm[i]._cnt + " ");
                Console.WriteLine("\n");
            }
        }
    }
}
