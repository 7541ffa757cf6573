// Stand-in for Firebase.Database (FirebaseDatabase, DatabaseReference): each path is a JSON file under firebase/db/<path>.json.
using System.IO;
using System.Text;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        public static FirebaseDatabase DefaultInstance { get; } = new FirebaseDatabase();

        public DatabaseReference GetReference(string path)
        {
            return new DatabaseReference(FirebaseFolder.Clean(path));
        }
    }

    public class DatabaseReference
    {
        private readonly string _path;

        internal DatabaseReference(string path)
        {
            _path = path;
        }

        public DatabaseReference Child(string pathString)
        {
            return new DatabaseReference(FirebaseFolder.Clean(_path + "/" + FirebaseFolder.Clean(pathString)));
        }

        public void SetRawJsonValue(string json)
        {
            string file = FirebaseFolder.PathOf("db", _path + ".json");
            if (json == null)
            {
                File.Delete(file);
                return;
            }
            FirebaseFolder.Write(file, Encoding.UTF8.GetBytes(json));
        }

        /// <summary>
        /// Firebase reads values through GetValueAsync and a DataSnapshot, not a reference; this
        /// stub reads the file at once and gives null when it is absent.
        /// </summary>
        public string GetRawJsonValue()
        {
            string file = FirebaseFolder.PathOf("db", _path + ".json");
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }
    }
}
