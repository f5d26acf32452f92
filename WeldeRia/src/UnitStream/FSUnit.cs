using System.Linq;

namespace WeldeRia.UnitStream
{
    /// <summary>
    /// Adapts FSBinary to UnitI; every operation except the Open and Create calls expects _fb to
    /// have been set by one of those calls or by CheckOpen. Close alone does nothing without it,
    /// so a unit whose Open or Create failed can still be closed.
    /// </summary>
    public class FSUnit : UnitI
    {
        FSBinary _fb;
        string _filename;

        public FSUnit()
        {
        }

        /// <summary>
        /// Uses the file name stored by an earlier call.
        /// </summary>
        public override void Open()
        {
            _fb.OpenNoUse(_filename);
        }

        public override void CheckOpen(string filename)
        {
            _filename = filename;
            _fb = new FSBinary();
            _fb.CheckOpen(filename);
        }

        public override void Append(byte[] data)
        {
            _fb.Append(data);
        }

        public override void Open(string filename)
        {
            _filename = filename;
            _fb = new FSBinary(filename, false);
        }

        public override void Create(string filename)
        {
            _filename = filename;
            _fb = new FSBinary(filename, true);
        }

        public override byte[] ReadByte(int count)
        {
            return _fb.Read(count);
        }

        public override void Close()
        {
            if(_fb != null) _fb.Close();
        }

        public override void WriteByte(byte[] data)
        {
            _fb.Write(data);
        }
        
        public override void Seek(int count)
        {
            _fb.Seek(count);
        }

        /// <summary>
        /// Returns a new unit and leaves this one unchanged.
        /// </summary>
        public override UnitI NewOpen(string filename)
        {
            FSUnit fsu = new FSUnit();
            fsu.Open(filename);
            return fsu;
        }

        public override string GetFilename()
        {
            return _filename;
        }

        public override UnitI NewCreate(string filename)
        {
            FSUnit fsu = new FSUnit();
            fsu.Create(filename);
            return fsu;
        }
    }
}
