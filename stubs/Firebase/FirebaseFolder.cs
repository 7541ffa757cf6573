// Stand-in for the Firebase server's storage: the folder <persistentDataPath>/firebase that Analytics, Auth, Database and Storage stand-ins keep their data in.
using System.IO;
using UnityEngine;

namespace Firebase
{
    internal static class FirebaseFolder
    {
        internal static string PathOf(params string[] parts)
        {
            string path = Path.Combine(Application.persistentDataPath, "firebase");
            for (int i = 0; i < parts.Length; i++)
            {
                path = Path.Combine(path, parts[i]);
            }
            return path;
        }

        internal static string Clean(string path)
        {
            return (path ?? "").Replace('\\', '/').Trim('/');
        }

        internal static void Write(string file, byte[] bytes)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, bytes);
        }
    }
}
