// Stand-in for the NiceIO library's NPath, which no registry serves: a path over a string with only
// the members this program calls.
using System.IO;

namespace NiceIO
{
    public class NPath
    {
        private readonly string _path;

        public NPath(string path)
        {
            _path = path;
        }

        public static implicit operator NPath(string path) => path == null ? null : new NPath(path);

        public static implicit operator string(NPath path) => path?._path;

        public override string ToString() => _path;

        public NPath MakeAbsolute() => Path.GetFullPath(_path);

        public NPath Parent => Path.GetDirectoryName(_path);

        public NPath Combine(string append) => Path.Combine(_path, append);

        public bool FileExists() => File.Exists(_path);

        public string ReadAllText() => File.ReadAllText(_path);

        public string[] ReadAllLines() => File.ReadAllLines(_path);

        public NPath DeleteIfExists()
        {
            if (File.Exists(_path))
            {
                File.Delete(_path);
            }

            return this;
        }
    }
}
