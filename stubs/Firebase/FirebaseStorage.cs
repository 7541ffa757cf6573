// Stand-in for Firebase.Storage (FirebaseStorage, StorageReference): each path is a file under firebase/storage/<path>.
using System.IO;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        public static FirebaseStorage DefaultInstance { get; } = new FirebaseStorage();

        public StorageReference GetReference(string path)
        {
            return new StorageReference(FirebaseFolder.Clean(path));
        }
    }

    public class StorageReference
    {
        private readonly string _path;

        internal StorageReference(string path)
        {
            _path = path;
        }

        public StorageReference Child(string pathString)
        {
            return new StorageReference(FirebaseFolder.Clean(_path + "/" + FirebaseFolder.Clean(pathString)));
        }

        public void PutBytes(byte[] bytes)
        {
            FirebaseFolder.Write(FirebaseFolder.PathOf("storage", _path), bytes);
        }

        /// <summary>
        /// Firebase's GetBytesAsync takes a size limit and faults when the object is missing; this
        /// stub reads the file at once and gives null when it is absent.
        /// </summary>
        public byte[] GetBytes()
        {
            string file = FirebaseFolder.PathOf("storage", _path);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }
    }
}
