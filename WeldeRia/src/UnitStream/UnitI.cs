/*
 * A storage unit that opens, creates, reads, writes, appends to and seeks in a named target. In
 * FSUnit, NewOpen and NewCreate return a new unit for the given name and leave this one unchanged.
 */
namespace WeldeRia.UnitStream
{
    public abstract class UnitI
    {
        public abstract void Open(string filename);

        public abstract void Open();

        public abstract void Create(string filename);

        public abstract void CheckOpen(string filename);

        public abstract void Append(byte[] data);

        public abstract byte[] ReadByte(int count);

        public abstract void WriteByte(byte[] data);
        
        public abstract void Seek(int count);
        
        public abstract void Close();
        
        public abstract UnitI NewOpen(string filename);

        public abstract UnitI NewCreate(string filename);

        public abstract string GetFilename();
    }
}
