// Stand-in for Plugin.NetStandardStorage (not served by any registry): the file system, folder
// and file members the SQLite repository calls, working on real files through System.IO.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Plugin.NetStandardStorage.Abstractions.Interfaces;
using Plugin.NetStandardStorage.Abstractions.Types;

namespace Plugin.NetStandardStorage.Abstractions.Types
{
    public enum CreationCollisionOption { OpenIfExists }
}

namespace Plugin.NetStandardStorage.Abstractions.Interfaces
{
    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
    }

    public interface IFolder
    {
        string FullPath { get; }
        IFolder CreateFolder(string name, CreationCollisionOption option);
        IFile CreateFile(string name, CreationCollisionOption option);
        IList<IFile> GetFiles();
    }

    public interface IFile
    {
        string FullPath { get; }
        void Delete();
    }
}

namespace Plugin.NetStandardStorage
{
    /// <summary>A file system whose local storage is the folder given to it.</summary>
    public class FileSystem : IFileSystem
    {
        public FileSystem(string localStoragePath) => LocalStorage = new Folder(localStoragePath);

        public IFolder LocalStorage { get; }
    }

    public class Folder : IFolder
    {
        public Folder(string path)
        {
            Directory.CreateDirectory(path);
            FullPath = path;
        }

        public string FullPath { get; }

        // OpenIfExists, the one option there is, opens what is there and creates what is not.
        public IFolder CreateFolder(string name, CreationCollisionOption option) => new Folder(Path.Combine(FullPath, name));

        public IFile CreateFile(string name, CreationCollisionOption option)
        {
            var path = Path.Combine(FullPath, name);
            if (!File.Exists(path)) File.WriteAllBytes(path, new byte[0]);
            return new StorageFile(path);
        }

        public IList<IFile> GetFiles() => Directory.GetFiles(FullPath).Select(x => (IFile)new StorageFile(x)).ToList();
    }

    public class StorageFile : IFile
    {
        public StorageFile(string path) => FullPath = path;

        public string FullPath { get; }

        public void Delete() => File.Delete(FullPath);
    }
}
