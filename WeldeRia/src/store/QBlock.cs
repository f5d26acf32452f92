/*
 * Keeps a fixed-size circular byte queue: Add writes at _front and Take reads from _head, both
 * wrapping at the buffer end, while _len tracks the bytes stored.
 */
using System;

namespace WeldeRia.store { 
    public class QBlock {
        public int _len;
        int _front;
        int _head;
        int _size;
        byte[] _buf;
        
        public QBlock() {
            _size = 500000;
            _buf = new byte[_size];
        }

        public QBlock(int size) {
            _len = 0;
            _front = 0;
            _head = 0;
            _size = size;
            _buf = new byte[_size];
        }

        public void Clear() {
            _len = 0;
            _front = 0;
            _head = 0;
        }

        public void Add(byte[] data) {
            int gEnd = 0;
            int gLen = 0;
            int gWLen = 0;
            // Data is added only if the total stays below _size, so at most _size-1 bytes are
            // held; anything larger is dropped without notice.
            if(_len + data.Length < _size) {          
                gEnd = _front + data.Length;
                gWLen = data.Length;
                // Example: size 10, _front 8 and 4 bytes put 2 bytes at 8–9 and 2 at 0–1, leaving
                // _front at 2.
                if(gEnd > _size) {
                    gWLen = _size - _front ;
                    gLen = data.Length - gWLen ;
                } 
                System.Buffer.BlockCopy(data, 0, _buf, _front, gWLen);
                if(gLen > 0) {
                    System.Buffer.BlockCopy(data, gWLen, _buf, 0, gLen);
                }
                _front = _front + data.Length;
                _front = _front % _size;
                _len = _len + data.Length;
            }
        }

        public void DisplayInfo() {
            Console.WriteLine("_front: "+_front+" _head : "+_head+" len : "+_len);
        }

        public byte[] Take(int cnt) {
            int gEnd = 0;
            int gLen = 0;
            int gWLen = 0;
            byte[] gRet;
            // Asking for more than is stored returns null and changes nothing.
            if(cnt > _len) return null;


            
            gEnd = _head + cnt;
            gWLen = cnt;
            // Wraps like Add: the tail of the buffer is copied first, then its start.
            if(gEnd > _size) {
                gWLen = _size - _head ;
                gLen = cnt - gWLen ;
            }  

            gRet = new byte[cnt];

            System.Buffer.BlockCopy(_buf, _head, gRet, 0, gWLen);
            if(gLen > 0) {
                System.Buffer.BlockCopy(_buf, 0, gRet, gWLen, gLen);
            }
            _head = _head + cnt;
            _head = _head % _size;
            _len = _len - cnt;
            return gRet;
        }
    }
}
