/*
 * Wraps one FileStream with a BinaryReader and a BinaryWriter over it, so reads and writes share
 * one file position. Seek sets that position, and Append moves it to the end before writing.
 */
using System.IO;

namespace WeldeRia.UnitStream {
    public class FSBinary {
        private BinaryReader _reader;
        private BinaryWriter _writer;
        private FileStream _file;
        
        public FSBinary() {
        }

        /// <summary>
        /// Opens an existing file only when none is open; later calls are ignored.
        /// </summary>
        public void OpenNoUse(string filename) {
            if(_file == null)  Open(filename, false);
        }
        
        /// <summary>
        /// Opens the file if it exists or creates it, closing any file already open first.
        /// </summary>
        public void CheckOpen(string filename) {
            if(_file != null) _file.Close();
            if( File.Exists( filename )){
                _file = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            } else {
                _file = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite,FileShare.Read);
            }
            _writer = new BinaryWriter( _file );
            _reader = new BinaryReader( _file );
        }

         /// <summary>
         /// With copen true the file is created or truncated; with false it must already exist,
         /// since FileMode.Open throws otherwise.
         /// </summary>
         public void Open(string filename, bool copen) {
            if(_file != null) _file.Close();
            if(copen) { 
                _file = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite,FileShare.Read);
            } else {
                _file = new FileStream(filename, FileMode.Open, FileAccess.ReadWrite,  FileShare.Read);
            }
            _writer = new BinaryWriter( _file );
            _reader = new BinaryReader( _file );
        }
        
        public FSBinary(string filename, bool copen) {
            Open(filename, copen);
        }
        
        public byte[] Read(int count) {
            return _reader.ReadBytes(count);
        }

        public void Seek(int count) {
            _reader.BaseStream.Position = count;
            _writer.BaseStream.Position = count;
        }

        public void Write(byte[] data) {
            _writer.Write(data);
        }

        public void Append(byte[] data) {
             _writer.Seek(0, SeekOrigin.End);
             Write(data);
        }

         /// <summary>
         /// Clearing _file lets OpenNoUse open a file again after Close.
         /// </summary>
         public void Close() {
            if(_file != null) _file.Close();
            _file = null;
        }
    }
}
