/*
 * A path counts as valid only if it names an existing directory; files and null give false.
 */
using System.IO;

namespace Eveditor.Services
{
    public class FileSystemPathValidator
    {
        public bool IsValid(string path)
        {
            return Directory.Exists(path);
        }
    }
}
