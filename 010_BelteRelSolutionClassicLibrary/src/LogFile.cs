using System;
using System.IO;

namespace BelteRel.Solution.Classic.Library
{
    /// <summary>
    /// A text log that, once it reaches its size, moves on to path.1, path.1 to path.2 and so on,
    /// keeping the given number of files.
    /// </summary>
    public class LogFile
    {
        private readonly string _path;
        private readonly long _maxBytes;
        private readonly int _files;

        public LogFile(string path) : this(path, 1024, 5)
        {
        }

        public LogFile(string path, int sizeKB, int files)
        {
            _path = path;
            _maxBytes = sizeKB * 1024L;
            _files = files;
        }

        public void Write(string text)
        {
            if (File.Exists(_path) && new FileInfo(_path).Length >= _maxBytes)
            {
                for (int i = _files - 1; i > 0; i--)
                {
                    string source = i == 1 ? _path : _path + "." + (i - 1), target = _path + "." + i;
                    File.Delete(target);
                    if (File.Exists(source))
                        File.Move(source, target);
                }
                File.Delete(_path);
            }
            File.AppendAllText(_path, text + Environment.NewLine);
        }
    }
}
