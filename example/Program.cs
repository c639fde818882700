/*
 * Loads each file named after the search text into a FileCaches collection with generations 0, 1,
 * 2 in argument order, runs one search through FindDispacher that prints each cached file
 * containing the text, then purges older generations and reports what is left.
 */
using System;
using System.IO;
using System.Text;
using TabTextFinder.Finder;

namespace TabTextFinder.Example
{
    /// <summary>
    /// ファイルキャッシュ（ファイル内容を保持する）
    /// </summary>
    sealed class FileCache : IFileCache
    {
        /// <summary>
        /// ファイル内容
        /// </summary>
        public string Text { get; init; }

        /// <summary>
        /// キャッシュサイズ（バイト数）
        /// </summary>
        public long Size { get; init; }

        /// <summary>
        /// キャッシュ世代
        /// </summary>
        public uint Generation { get; init; }
    }

    /// <summary>
    /// 使用例：dotnet run --project example -- TEXT FILE...
    /// </summary>
    static class Program
    {
        /// <summary>
        /// エントリポイント
        /// </summary>
        /// <param name="args">検索文字列とファイル</param>
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: dotnet run --project example -- TEXT FILE...");
                return 1;
            }
            var caches = new FileCaches<FileCache>();
            for (var i = 1; i < args.Length; i++)
            {
                var bytes = File.ReadAllBytes(args[i]);
                // Size is the raw byte count, not the decoded character count.
                caches.Add(args[i], new FileCache { Text = Encoding.UTF8.GetString(bytes), Size = bytes.Length, Generation = (uint)(i - 1) });
            }
            Console.WriteLine($"cached {caches.Count} files, Size {caches.Size}");

            // IsWorking answers false here, so the search always runs; the find delegate does an
            // ordinal, case-sensitive Contains over every cache.
            var dispacher = new FindDispacher(() => false, text =>
            {
                foreach (var pair in caches)
                    if (pair.Value.Text.Contains(text))
                        Console.WriteLine($"found \"{text}\" in {pair.Key}");
            });
            if (!dispacher.IsWorking())
                dispacher.InvokeFind(args[0]);

            // The current generation is the file count; with three files (0, 1, 2) and threshold
            // 2, the first two are at least 2 behind and go, leaving only the last.
            caches.Purge((uint)(args.Length - 1), 2);
            Console.WriteLine($"after Purge: {caches.Count} caches left, Size {caches.Size}");
            Console.WriteLine($"Remove(\"not-cached\") returned {caches.Remove("not-cached")}");
            return 0;
        }
    }
}
