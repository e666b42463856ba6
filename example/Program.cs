/*
 * Runs a file through a full deflate round trip using two myZipCompressor instances, then prints
 * the sizes and checksums. The first instance writes FILE.deflate and the second reads it, so the
 * compress call must come first.
 */
using System;
using System.IO;

/// <summary>
/// Compresses FILE to FILE.deflate, inflates that to FILE.out, and prints the sizes and checksums.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        // With no command-line argument, args[0] throws IndexOutOfRangeException before any file
        // is touched.
        string filename = args[0];
        myZipCompressor compressor = new myZipCompressor(filename, filename + ".deflate");
        compressor.DeflateCompress();
        myZipCompressor decompressor = new myZipCompressor(filename + ".deflate", filename + ".out");
        decompressor.DeflateDECOMpress();

        Console.WriteLine(String.Format("{0}: {1} bytes", filename, new FileInfo(filename).Length));
        Console.WriteLine(String.Format("{0}.deflate: {1} bytes", filename, new FileInfo(filename + ".deflate").Length));
        Console.WriteLine(String.Format("{0}.out: {1} bytes", filename, new FileInfo(filename + ".out").Length));
        // get_chSum(true) sums the compressor's source file. get_chSum(false) on the next line
        // sums the decompressor's target file, so equal values suggest FILE.out matches FILE.
        Console.WriteLine(String.Format("checksum of {0}: {1}", filename, compressor.get_chSum(true)));
        Console.WriteLine(String.Format("checksum of {0}.out: {1}", filename, decompressor.get_chSum(false)));
    }
}
