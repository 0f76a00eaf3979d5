using System.Collections.Generic;
using System.IO;
using System.Linq;

public class FileComparer
{
    /// <summary>
    /// The files in the folder with one of the extensions; none when there is no folder.
    /// </summary>
    public IEnumerable<string> CheckExtension(string path, string[] extensions)
    {
        if (Directory.Exists(path) == false)
        {
            return Enumerable.Empty<string>();
        }

        return Directory.GetFiles(path).Where(f => extensions.Contains(Path.GetExtension(f)));
    }
}
