/*
 * Reads entries from a zip archive held in memory.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

public class Zip
{
    ZipArchive archive;

    public Zip(byte[] bytes)
    {
        archive = new ZipArchive(new MemoryStream(bytes));
    }

    public MemoryStream Extract(string fileName)
    {
        var ms = new MemoryStream();
        using (var s = archive.GetEntry(fileName).Open()) s.CopyTo(ms);
        // The stream is rewound so the caller reads from the start.
        ms.Position = 0;
        return ms;
    }

    /// <summary>
    /// These are full entry paths as stored in the archive.
    /// </summary>
    public List<string> FileNames => archive.Entries.Select(a => a.FullName).ToList();
}
