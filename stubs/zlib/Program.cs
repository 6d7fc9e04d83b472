// Stand-in for the load program's zlib.exe tool: "zlib.exe source target" inflates the
// zlib-compressed source file (the load calculation's .hclx) into the target file (its XML).
using System.IO;
using System.IO.Compression;

namespace ZlibTool
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                System.Console.Error.WriteLine("usage: zlib source target");
                return 2;
            }
            using (FileStream source = File.OpenRead(args[0]))
            using (FileStream target = File.Create(args[1]))
            {
                // The zlib stream is a two-byte header, the deflate data and an Adler-32 check.
                source.ReadByte();
                source.ReadByte();
                using (DeflateStream inflater = new DeflateStream(source, CompressionMode.Decompress))
                {
                    inflater.CopyTo(target);
                }
            }
            return 0;
        }
    }
}
