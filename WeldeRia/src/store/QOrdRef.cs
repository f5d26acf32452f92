/*
 * Keeps Word references in a fixed-size ring buffer ordered by group and then by index, so Take
 * returns the smallest word held. Add writes at _front, and Sort moves the new word back past
 * larger ones, one insertion-sort step, before _front advances. Take reads at _head.
 */
using System;
using WeldeRia.Dictionary;
namespace WeldeRia.store
{
    public class QOrdRef
    {
        private Word[] _word;
        /// <summary>
        /// _front is the next slot to write and _head the next slot to read; both wrap at _size.
        /// </summary>
        private int _front;
        private int _head;
        private int _size = 500;
        public int _len;

        public QOrdRef()
        {
            Init(500);
        }

        public QOrdRef(int size)
        {
            Init(size);
        }

        public void Init(int size)
        {
            _size = size;
            _word = new Word[size];
        }

        public void Add(Word dword)
        {
            // When the queue is full, the word is dropped without notice.
            if (_len < _size)
            {
                this._word[this._front] = dword;
                Sort();
                this._front++;
                this._front = this._front % this._size; 
                this._len++;
            }
        }

        public void Sort()
        {
            // Uses the count from before this add, so the new word is compared with at most every
            // word already held and never walks past _head. With groups 2 and 5 held, adding group
            // 3 swaps past 5, stops at 2, and leaves 2, 3, 5.
            int len = this._len;
            int prev = (this._front == 0) ? this._size - 1 : this._front - 1;
            int cur = this._front;
            Word swap;
            while (len > 0)
            {
                if (this._word[prev]._group > this._word[cur]._group)
                {
                    swap = this._word[prev];
                    this._word[prev] = this._word[cur];
                    this._word[cur] = swap;
                }
                else if (this._word[prev]._group == this._word[cur]._group)
                {
                    if (this._word[prev]._windex > this._word[cur]._windex)
                    {
                        swap = this._word[prev];
                        this._word[prev] = this._word[cur];
                        this._word[cur] = swap;
                    }
                    else
                    {
                        // Equal group and index stop the walk, so tied words come out in the order
                        // they were added.
                        break;
                    }
                }
                else
                {
                    break;
                }
                cur = prev;
                prev = (prev == 0) ? this._size - 1 : prev - 1; 
                len--;
            }
        }

        public Word Take()
        {
            Word f_word = null;
            // Returns null when the queue is empty.
            if (this._len > 0)
            {
                f_word = this._word[this._head];
                this._head++;
                this._head = this._head % this._size; 
                this._len--;
            }
            return f_word;
        }

        public void DisplayInfo()
        {
            Console.WriteLine("head: " + _head + " front: " +  _front + " len : " + _len);
        }

        public void Clear()
        {
            this._len = 0;
            this._head = 0;
            this._front = 0;
            // Nulls every slot so that removed words are no longer referenced.
            for (int i = 0; i < this._size; i++)
            {
                this._word[i] = null;
            }
        }
    }
}
