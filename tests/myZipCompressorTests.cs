/*
 * Tests myZipCompressor through its file and buffer round trips, checksum and reversal helpers,
 * and error reporting. Each test instance gets its own temporary directory and a MessageBoxes
 * recorder. Results are checked both on the written files and on the texts of the message boxes
 * the code showed. The constructor creates the directory, and Dispose stops the recorder before
 * deleting the directory.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class myZipCompressorTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test works in a fresh, randomly named
    /// directory.
    /// </summary>
    private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    /// <summary>
    /// The recorder is created before the constructor body runs, so boxes shown by any call are
    /// closed and recorded rather than blocking the test.
    /// </summary>
    private readonly MessageBoxes boxes = new MessageBoxes();

    public myZipCompressorTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        boxes.Dispose();
        // The recursive delete also removes every file the test wrote.
        Directory.Delete(dir, true);
    }

    private string PathOf(string name)
    {
        return Path.Combine(dir, name);
    }

    // Bytes with repeats, so deflate has something to shrink.
    private static byte[] Sample(int length)
    {
        // For example, i = 10 gives 100 % 97 = 3, plus 10 / 500 = 0, so the byte is 3. The i / 500
        // term shifts the pattern every 500 bytes.
        return Enumerable.Range(0, length).Select(i => (byte)(i * i % 97 + i / 500)).ToArray();
    }

    private string WriteSample(string name, byte[] bytes)
    {
        File.WriteAllBytes(PathOf(name), bytes);
        return PathOf(name);
    }

    [Fact]
    public void CompressedFileIsSmallerAndDecompressesToTheSameBytes()
    {
        // Inflates to more than the 1,000,000 bytes that one read takes.
        byte[] original = Sample(1100000);
        string source = WriteSample("a.bin", original);

        new myZipCompressor(source, PathOf("a.deflate")).DeflateCompress();
        // This step reads the a.deflate file that the previous line wrote.
        new myZipCompressor(PathOf("a.deflate"), PathOf("a.out")).DeflateDECOMpress();

        Assert.True(new FileInfo(PathOf("a.deflate")).Length < original.Length);
        Assert.Equal(original, File.ReadAllBytes(PathOf("a.out")));
        // No boxes means no step reported an error.
        Assert.Empty(boxes.Texts);
    }

    [Fact]
    public void BufferCompressesAndDecompressesIntoTheTargetFile()
    {
        byte[] original = Sample(1100000);
        // The buffer overloads do not read the source path, so it can be null. The target file
        // receives the inflated bytes.
        myZipCompressor zip = new myZipCompressor(null, PathOf("b.out"));

        byte[] compressed = zip.DeflateCompress(original);
        zip.DeflateDECOMpress(compressed);

        Assert.True(compressed.Length < original.Length);
        Assert.Equal(original, File.ReadAllBytes(PathOf("b.out")));
    }

    [Fact]
    public void RoundTripCheckReportsEachStepAndEndsInAllBytesCompare()
    {
        string source = WriteSample("c.bin", Sample(4000));

        // Both constructor paths are null because the round trip takes its source as an argument.
        new myZipCompressor(null, null).DeflateCompressDecompress(source);

        Assert.Equal("Compression and decompression on file " + source, boxes.Texts[0]);
        // Only some box indexes are checked; the texts in between are left unasserted.
        Assert.StartsWith("Original size: 4000, Compressed size: ", boxes.Texts[2]);
        Assert.Equal("Decompressed 4000 bytes", boxes.Texts[4]);
        Assert.Equal("All bytes compare.", boxes.Texts.Last());
    }

    [Fact]
    public void CompareDataTellsWhereTwoBuffersDiffer()
    {
        myZipCompressor zip = new myZipCompressor(null, null);

        // Only the first 3 bytes are compared, so the trailing 4 is ignored and the buffers match.
        Assert.True(zip.CompareData(new byte[] { 1, 2, 3 }, 3, new byte[] { 1, 2, 3, 4 }, 3));
        Assert.False(zip.CompareData(new byte[] { 1, 2, 3 }, 3, new byte[] { 1, 5, 3 }, 3));
        // The counts 3 and 4 differ, which makes the result false regardless of content.
        Assert.False(zip.CompareData(new byte[] { 1, 2, 3 }, 3, new byte[] { 1, 2, 3, 4 }, 4));

        Assert.Equal(new[] { "All bytes compare.", "byte 1 is different 2|5",
            "Number of bytes in two buffer are different 3:4" }, boxes.Texts);
    }

    [Fact]
    public void FileAndArrayAreReversed()
    {
        string source = WriteSample("d.bin", new byte[] { 1, 2, 3, 4 });
        byte[] arr = { 5, 6, 7 };

        new myZipCompressor(source, PathOf("d.out")).invererseFile();
        // The array is reversed in place, as the assert below shows.
        new myZipCompressor(null, null).inverseByteArr(arr);

        Assert.Equal(new byte[] { 4, 3, 2, 1 }, File.ReadAllBytes(PathOf("d.out")));
        Assert.Equal(new byte[] { 7, 6, 5 }, arr);
    }

    [Fact]
    public void ChecksumsSumModulo256AndSkipTheChecksumByte()
    {
        byte[] arr = new byte[50];
        arr[0] = 200;
        arr[1] = 100;
        arr[43] = 7;

        Assert.Equal(43, myZipCompressor.get_pos_ch_byte());
        // Worked sum: 200 + 100 + 7 = 307, and 307 mod 256 = 51.
        Assert.Equal(51, myZipCompressor.get_chSum(arr));
        // Skipping index 43 leaves 200 + 100 = 300, and 300 mod 256 = 44.
        Assert.Equal(44, myZipCompressor.get_chSum_vs_outChByte(arr, 43));
    }

    [Fact]
    public void FileChecksumIsSavedAndInsertedAtPosition43()
    {
        byte[] bytes = Sample(60);
        string source = WriteSample("e.bin", bytes);
        myZipCompressor zip = new myZipCompressor(source, null);

        byte sum = zip.get_chSum(true);
        // The saved source checksum is inserted at position 43, so the result is 61 bytes long.
        // The next assert shows that removal restores the original 60 bytes.
        byte[] withSum = zip.AddChSummByteFromFile(bytes, true);

        Assert.Equal(myZipCompressor.get_chSum(bytes), sum);
        Assert.Equal(myZipCompressor.AddChSummByteFromArr(bytes, sum, 43), withSum);
        Assert.Equal(bytes, zip.RemoveChSummByteFromFile(withSum, true));
    }

    [Fact]
    public void OutputFileChecksumSkipsPosition43AndIsSavedForTheOutputFile()
    {
        byte[] bytes = Sample(60);
        string target = WriteSample("f.bin", bytes);
        // The source path does not exist, but every call except the last uses only the target
        // file.
        myZipCompressor zip = new myZipCompressor(PathOf("missing"), target);

        Assert.Equal(myZipCompressor.get_chSum(bytes), zip.get_chSum(false));
        // This sums the target while skipping byte 43 and saves the result, which is why the next
        // line finds it inserted.
        byte sum = zip.get_chSum_vs_outChByte(false);

        Assert.Equal(myZipCompressor.get_chSum_vs_outChByte(bytes, 43), sum);
        Assert.Equal(sum, zip.AddChSummByteFromFile(bytes, false)[43]);
        // This instance never computed a source checksum, so asking for the source one inserts 0.
        Assert.Equal(0, zip.AddChSummByteFromFile(bytes, true)[43]);
    }

    [Fact]
    public void ChecksumByteIsInsertedIntoANewArrayOrInPlace()
    {
        byte[] arr = { 1, 2, 3 };

        Assert.Equal(new byte[] { 1, 9, 2, 3 }, myZipCompressor.AddChSummByteFromArr(arr, 9, 1));
        // The in-place version keeps the array length, so inserting 9 at index 1 pushes the last
        // byte, 3, out.
        myZipCompressor.AddChSummByteToArr(arr, 9, 1);

        Assert.Equal(new byte[] { 1, 9, 2 }, arr);
    }

    [Fact]
    public void ChecksumByteIsRemovedFromANewArrayOrInPlaceKeepingTheLastByte()
    {
        byte[] arr = { 1, 9, 2, 3 };

        Assert.Equal(new byte[] { 1, 2, 3 }, myZipCompressor.RemoveChSummByteFromArr(arr, 1));
        // Shifting left in place keeps the length, so the old last byte, 3, stays duplicated at
        // the end.
        myZipCompressor.RemoveChSummByteToArr(arr, 1);

        Assert.Equal(new byte[] { 1, 2, 3, 3 }, arr);
    }

    [Fact]
    public void ReadHelpersReadEveryByte()
    {
        byte[] bytes = Sample(1234);
        string source = WriteSample("g.bin", bytes);
        myZipCompressor zip = new myZipCompressor(null, null);
        // The buffers are 100 bytes larger than the data, so the returned count, not the buffer
        // length, shows how many bytes were read.
        byte[] buffer = new byte[bytes.Length + 100];
        byte[] inflated = new byte[bytes.Length + 100];

        Assert.Equal(bytes, myZipCompressor.ReadAllBytesFromFile(source));
        Assert.Equal(bytes.Length, zip.ReadAllBytesFromStream(new MemoryStream(bytes), buffer));
        Assert.Equal(bytes, buffer.Take(bytes.Length));
        // The deflate stream wraps the bytes produced by the buffer overload of DeflateCompress.
        Assert.Equal(bytes.Length, zip.ReadAllBytesFromDeflateStream(new System.IO.Compression.DeflateStream(
            new MemoryStream(zip.DeflateCompress(bytes)), System.IO.Compression.CompressionMode.Decompress), inflated));
        Assert.Equal(bytes, inflated.Take(bytes.Length));
    }

    [Fact]
    public void MissingSourceFileIsReportedNotThrown()
    {
        myZipCompressor zip = new myZipCompressor(PathOf("missing"), PathOf("h.out"));

        zip.DeflateCompress();
        zip.DeflateDECOMpress();
        // The round trip shows its opening box first and only then reports the missing file.
        zip.DeflateCompressDecompress(PathOf("missing"));

        Assert.Equal(new[] { "Error:The file specified was not found.", "Error:The file specified was not found.",
            "Compression and decompression on file " + PathOf("missing"), "Error:The file specified was not found." },
            boxes.Texts);
    }

    [Fact]
    public void DataThatIsNotDeflateIsReportedNotThrown()
    {
        // Six 0xFF bytes are not a valid deflate stream.
        string source = WriteSample("i.bin", new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF });
        myZipCompressor zip = new myZipCompressor(source, PathOf("i.out"));

        zip.DeflateDECOMpress();
        zip.DeflateDECOMpress(File.ReadAllBytes(source));

        // Each of the two decompress calls shows exactly one box, and either error text is
        // accepted.
        Assert.Equal(2, boxes.Texts.Count);
        Assert.All(boxes.Texts, text => Assert.Contains(text, new[] {
            "Error: The file being read contains invalid data.", "Error: An I/O error occurred while opening the file." }));
    }
}
