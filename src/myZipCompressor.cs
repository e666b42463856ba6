/*
 * Compresses and decompresses files and byte arrays in the Deflate format from
 * System.IO.Compression, and keeps one-byte additive checksums that can be put into or taken out
 * of a byte array at a fixed position. Progress and errors are reported through Windows Forms
 * message boxes. File-based methods read the whole input named by filename into memory and write
 * their result to outfilename, both set once in the constructor. The checksum methods that take a
 * bool pick filename when true and outfilename when false and store their sum in the matching
 * field, which AddChSummByteFromFile later inserts, so a checksum must be computed before it is
 * inserted.
 */
using System;
using System.IO;

public class myZipCompressor
{
    /// <summary>
    /// Last checksum computed for filename by get_chSum(true) or get_chSum_vs_outChByte(true);
    /// AddChSummByteFromFile(..., true) inserts this value, so it stays zero until one of those
    /// runs.
    /// </summary>
    private byte chSumfilename;
    /// <summary>
    /// Last checksum computed for outfilename by the same two methods called with false; read by
    /// AddChSummByteFromFile(..., false).
    /// </summary>
    private byte chSumoutfilename;
    /// <summary>
    /// Source and target paths for every file-based method; only the constructor assigns them.
    /// </summary>
    private string outfilename, filename;
    /// <summary>
    /// Fixed position of the checksum byte, shared by the checksum-skipping sum,
    /// get_pos_ch_byte and the insert and remove of the file checksum.
    /// </summary>
    private static int ChSumByteNumber = 43;
    /// <summary>
    /// Stores the paths only; no file is opened until a compress, decompress, reverse or checksum
    /// method runs.
    /// </summary>
    public myZipCompressor(string _filename, string _outfilename)
    {
        outfilename = _outfilename;
        filename = _filename;
    }

    /// <summary>
    /// Reads until Read returns 0, asking for up to 100 bytes at the next free offset each time, so
    /// the buffer needs room for the whole content plus one more 100-byte request; returns the
    /// number of bytes placed in the buffer.
    /// </summary>
    public int ReadAllBytesFromStream(Stream stream, byte[] buffer)
    {
        // Use this method is used to read all bytes from a stream.
        int offset = 0;
        int totalCount = 0;
        while (true)
        {
            int bytesRead = stream.Read(buffer, offset, 100);
            if (bytesRead == 0)
            {
                break;
            }
            offset += bytesRead;
            totalCount += bytesRead;
        }
        return totalCount;
    }

    /// <summary>
    /// Same chunked loop as ReadAllBytesFromStream, typed for a DeflateStream; the buffer again
    /// needs 100 bytes of room past the decompressed length.
    /// </summary>
    public int ReadAllBytesFromDeflateStream(System.IO.Compression.DeflateStream stream, byte[] buffer)
    {
        // Use this method is used to read all bytes from a stream.
        int offset = 0;
        int totalCount = 0;
        while (true)
        {
            int bytesRead = stream.Read(buffer, offset, 100);
            if (bytesRead == 0)
            {
                break;
            }
            offset += bytesRead;
            totalCount += bytesRead;
        }
        return totalCount;
    }

    /// <summary>
    /// Sizes the array from the file length and fills it with a single Read call; the static form
    /// needs no instance paths.
    /// </summary>
    static public byte[] ReadAllBytesFromFile(string fileNameStr)
    {
        FileStream fileStream = null;
        byte[] byteArr = null;
        fileStream = new FileStream(fileNameStr, FileMode.Open, FileAccess.Read, FileShare.Read);
        byteArr = new byte[fileStream.Length];
        // The count returned by Read is not checked here, so the caller gets an array of the full
        // file length either way.
        fileStream.Read(byteArr, 0, byteArr.Length);
        fileStream.Close();
        return byteArr;
    }

    /// <summary>
    /// Only the first len1 and len2 bytes count, so buffers longer than their data can be compared;
    /// each outcome is shown in a message box as well as returned.
    /// </summary>
    public bool CompareData(byte[] buf1, int len1, byte[] buf2, int len2)
    {
        int i;

        // A length mismatch is reported before any byte is looked at, which keeps the loop below
        // within both lengths.
        if (len1 != len2)
        {
            System.Windows.Forms.MessageBox.Show(String.Format
                             ("Number of bytes in two buffer are different {0}:{1}", len1, len2));
            return false;
        }
        else
        {
            for (i = 0; i < len1; i++)
            {
                if (buf1[i] != buf2[i])
                {
                    System.Windows.Forms.MessageBox.Show(String.Format
                          ("byte {0} is different {1}|{2}", i, buf1[i], buf2[i]));
                    return false;
                }
            }
            System.Windows.Forms.MessageBox.Show("All bytes compare.");
            return true;
        }
    }

    /// <summary>
    /// Runs a round trip in memory: compresses the given file into a MemoryStream, decompresses it
    /// back and checks that the bytes match the original, showing each stage in a message box.
    /// </summary>
    public void DeflateCompressDecompress(string filename)
    {
        byte[] fileBytes = null;
        MemoryStream ms = null;

        System.Windows.Forms.MessageBox.Show(
            String.Format("Compression and decompression on file {0}", filename));

        // FileNotFoundException, PathTooLongException and DirectoryNotFoundException derive from
        // IOException and must stay ahead of its handler below; C# rejects a handler for a derived
        // type placed after its base type.
        try
        {
            FileStream fileSourceStream =
                new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileBytes = new byte[fileSourceStream.Length];
            int numBytesRead = fileSourceStream.Read(fileBytes, 0, fileBytes.Length);

            if (numBytesRead != fileBytes.Length)
            {
                fileSourceStream.Close();
                System.Windows.Forms.MessageBox.Show("Test Failed: Unable to read data from file");
                return;
            }
            fileSourceStream.Close();

            ms = new MemoryStream();
            System.IO.Compression.DeflateStream compressedzipStream =
               new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true);
            System.Windows.Forms.MessageBox.Show("Compression");
            compressedzipStream.Write(fileBytes, 0, fileBytes.Length);
            // Closing writes the final Deflate block into ms; ms.Length shown next counts the
            // compressed bytes only after this point.
            compressedzipStream.Close();

            System.Windows.Forms.MessageBox.Show(String.Format("Original size: {0}, Compressed size: {1}",
                fileBytes.Length, ms.Length));


            // Rewinds to the start of the compressed data so the decompressor reads it from its
            // first byte.
            ms.Position = 0;
            System.IO.Compression.DeflateStream zipStream =
                new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            System.Windows.Forms.MessageBox.Show("Decompression");
            // The extra 100 bytes match the 100-byte request that ReadAllBytesFromStream makes
            // after the last data; for a 1,000-byte file the buffer has 1,100 bytes.
            byte[] decompressedBytes = new byte[fileBytes.Length + 100];
            numBytesRead = ReadAllBytesFromStream(zipStream, decompressedBytes);
            System.Windows.Forms.MessageBox.Show(String.Format("Decompressed {0} bytes", numBytesRead));

            // Compares only numBytesRead bytes of the larger buffer, so the 100 spare bytes never
            // count as a difference.
            if (!CompareData(fileBytes, fileBytes.Length, decompressedBytes, numBytesRead))
            {
                System.Windows.Forms.MessageBox.Show("Error. The two buffers did not compare.");
            }
            zipStream.Close();
        }
        catch (System.IO.InvalidDataException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The file being read contains invalid data.");
        }
        catch (System.IO.FileNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error:The file specified was not found.");
        }
        catch (ArgumentException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path is a zero-length string, contains only white space, or contains one or more invalid characters");
        }
        catch (PathTooLongException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.");
        }
        catch (DirectoryNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path is invalid, such as being on an unmapped drive.");
        }
        catch (IOException)
        {
            System.Windows.Forms.MessageBox.Show("Error: An I/O error occurred while opening the file.");
        }
        catch (UnauthorizedAccessException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path specified a file that is read-only, the path is a directory, or caller does not have the required permissions.");
        }
        catch (IndexOutOfRangeException)
        {
            System.Windows.Forms.MessageBox.Show("Error: You must provide parameters for MyGZIP.");
        }
    }

    /// <summary>
    /// Returns the Deflate form of inbuf as a new array of exactly the compressed length, or null
    /// when one of the handled exceptions was caught and shown.
    /// </summary>
    public byte[] DeflateCompress(byte[] inbuf)
    {
        MemoryStream ms = null;
        byte[] outbuf = null;
        System.IO.Compression.DeflateStream compressedzipStream = null;

        try
        {
            ms = new MemoryStream();
            // leaveOpen is true so ms can still be read after the compressor is closed.
            compressedzipStream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true);
            compressedzipStream.Write(inbuf, 0, inbuf.Length);
            // Closing flushes the final block; ms.Length read next is the full compressed size.
            compressedzipStream.Close();
            outbuf = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(outbuf, 0, outbuf.Length);
            ms.Close();
        }
        catch (System.IO.InvalidDataException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The file being read contains invalid data.");
        }
        catch (System.IO.FileNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error:The file specified was not found.");
        }
        catch (ArgumentException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path is a zero-length string, contains only white space, or contains one or more invalid characters");
        }
        catch (PathTooLongException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.");
        }
        catch (DirectoryNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path is invalid, such as being on an unmapped drive.");
        }
        catch (IOException)
        {
            System.Windows.Forms.MessageBox.Show("Error: An I/O error occurred while opening the file.");
        }
        catch (UnauthorizedAccessException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path specified a file that is read-only, the path is a directory, or caller does not have the required permissions.");
        }
        catch (IndexOutOfRangeException)
        {
            System.Windows.Forms.MessageBox.Show("Error: You must provide parameters for MyGZIP.");
        }
        // outbuf is assigned only after the compressed data has been read back, so any caught
        // failure leaves it null.
        return outbuf;
    }

    /// <summary>
    /// Reads all of filename into memory, then writes its Deflate form to outfilename, which
    /// FileMode.Create replaces if it exists.
    /// </summary>
    public void DeflateCompress()
    {
        byte[] fileBytes = null;
        System.IO.Compression.DeflateStream compressedzipStream = null;
        FileStream fileTargetStream = null;

        try
        {
            FileStream fileSourceStream =
                new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileBytes = new byte[fileSourceStream.Length];
            int numBytesRead = fileSourceStream.Read(fileBytes, 0, fileBytes.Length);

            if (numBytesRead != fileBytes.Length)
            {
                fileSourceStream.Close();
                System.Windows.Forms.MessageBox.Show("Compression Failed: Unable to read data from file");
                return;
            }
            fileSourceStream.Close();

            fileTargetStream =
    new FileStream(outfilename, FileMode.Create, FileAccess.Write, FileShare.Write);
            // leaveOpen is true, so the file stream is closed separately after the compressor has
            // flushed into it.
            compressedzipStream = new System.IO.Compression.DeflateStream(fileTargetStream,
        System.IO.Compression.CompressionMode.Compress, true);
            compressedzipStream.Write(fileBytes, 0, fileBytes.Length);
            compressedzipStream.Close();
            // The finally block closes the target again; a second Close on a FileStream has no
            // further effect.
            fileTargetStream.Close();
        }
        catch (System.IO.InvalidDataException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The file being read contains invalid data.");
        }
        catch (System.IO.FileNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error:The file specified was not found.");
        }
        catch (ArgumentException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path is a zero-length string, contains only white space, or contains one or more invalid characters");
        }
        catch (PathTooLongException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.");
        }
        catch (DirectoryNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path is invalid, such as being on an unmapped drive.");
        }
        catch (IOException)
        {
            System.Windows.Forms.MessageBox.Show("Error: An I/O error occurred while opening the file.");
        }
        catch (UnauthorizedAccessException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path specified a file that is read-only, the path is a directory, or caller does not have the required permissions.");
        }
        catch (IndexOutOfRangeException)
        {
            System.Windows.Forms.MessageBox.Show("Error: You must provide parameters for MyGZIP.");
        }
        finally
        {
            // Releases the target after a failure that was already reported; a second flush
            // error on a full disk is that same failure.
            if (fileTargetStream != null)
            {
                try { fileTargetStream.Close(); }
                catch (IOException) { }
            }
        }
    }

    /// <summary>
    /// Decompresses an in-memory Deflate buffer and writes the result to outfilename, which is
    /// created or emptied before any decompression takes place.
    /// </summary>
    public void DeflateDECOMpress(byte[] buffer)
    {
        MemoryStream ms = null;
        FileStream fileTargetStream = null;
        byte[] fileBytes = null;

        System.IO.Compression.DeflateStream zipStream = null;
        byte[] decompressedBytes = null;
        System.IO.Compression.DeflateStream decompressedzipStream = null;
        int numBytesRead;

        try
        {
            fileTargetStream =
                new FileStream(outfilename, FileMode.Create, FileAccess.Write, FileShare.Write);
            // The buffer is copied into a MemoryStream and rewound so it can be decompressed
            // twice, once to measure and once to fill.
            ms = new MemoryStream();
            ms.Write(buffer, 0, buffer.Length);
            ms.Position = 0;

            zipStream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            // The scratch buffer takes up to 1,000,000 bytes a read and is refilled from its start.
            decompressedBytes = new byte[1000000];
            int bytesRead;
            numBytesRead = 0;
            // First pass: decompresses everything only to count the output bytes, each read
            // overwriting the scratch buffer, so the exact length is known before the result array
            // is allocated.
            while ((bytesRead = zipStream.Read(decompressedBytes, 0, decompressedBytes.Length)) > 0)
            {
                numBytesRead += bytesRead;
            }
            // Rewinds the compressed data so a second decompressor starts from its beginning.
            ms.Position = 0;

            // The decompressed content goes into the variable fileBytes
            decompressedzipStream =
                new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            // Sized from the first pass; for 2,500,000 decompressed bytes the first loop ran with
            // reads of up to 1,000,000 and this array holds exactly 2,500,000.
            fileBytes = new byte[numBytesRead];
            int offset = 0;
            // Stops once the measured length is filled or the stream ends, since Read may return
            // fewer bytes than asked.
            while (offset < numBytesRead &&
                (bytesRead = decompressedzipStream.Read(fileBytes, offset, numBytesRead - offset)) > 0)
            {
                offset += bytesRead;
            }
            decompressedzipStream.Flush();

            // Writes only the decompressed content; an exception before this leaves outfilename
            // empty, because it was already created.
            fileTargetStream.Write(fileBytes, 0, fileBytes.Length);
            fileTargetStream.Flush();

            if (ms != null)
            {
                ms.Close();
            }
            if (decompressedzipStream != null)
            {
                decompressedzipStream.Close();
            }
            if (zipStream != null)
            {
                zipStream.Close();
            }

            fileTargetStream.Flush();
            if (fileTargetStream != null)
            {
                fileTargetStream.Close();
            }
        }
        catch (System.IO.InvalidDataException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The file being read contains invalid data.");
        }
        catch (System.IO.FileNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error:The file specified was not found.");
        }
        catch (ArgumentException)
        {
            System.Windows.Forms.MessageBox.Show("!!!\nError: path is a zero-length string, contains only white space, or contains one or more invalid characters");
        }
        catch (PathTooLongException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.");
        }
        catch (DirectoryNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path is invalid, such as being on an unmapped drive.");
        }
        catch (IOException)
        {
            System.Windows.Forms.MessageBox.Show("Error: An I/O error occurred while opening the file.");
        }
        catch (UnauthorizedAccessException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path specified a file that is read-only, the path is a directory, or caller does not have the required permissions.");
        }
        catch (IndexOutOfRangeException)
        {
            System.Windows.Forms.MessageBox.Show("Error: You must provide parameters for MyGZIP.");
        }
        finally
        {
            // Releases the target after a failure that was already reported; a second flush
            // error on a full disk is that same failure.
            if (fileTargetStream != null)
            {
                try { fileTargetStream.Close(); }
                catch (IOException) { }
            }
        }
    }

    /// <summary>
    /// Same two-pass decompression as the byte-array overload, but reads the compressed input from
    /// filename; outfilename is created before the input is read, so a failed read still leaves an
    /// empty target.
    /// </summary>
    public void DeflateDECOMpress()
    {
        MemoryStream ms = null;
        FileStream fileTargetStream = null;
        FileStream fileSourceStream = null;
        byte[] compressedfileBytes = null;

        byte[] fileBytes = null;

        System.IO.Compression.DeflateStream zipStream = null;
        byte[] decompressedBytes = null;
        System.IO.Compression.DeflateStream decompressedzipStream = null;
        int numBytesRead;

        try
        {
            fileSourceStream =
                new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
            fileTargetStream =
                new FileStream(outfilename, FileMode.Create, FileAccess.Write, FileShare.Write);

            // The whole compressed file is loaded into memory in one Read call before any
            // decompression.
            compressedfileBytes = new byte[fileSourceStream.Length];
            numBytesRead = fileSourceStream.Read(compressedfileBytes, 0, compressedfileBytes.Length);
            if (fileSourceStream != null)
            {
                fileSourceStream.Close();
            }

            ms = new MemoryStream();

            ms.Write(compressedfileBytes, 0, compressedfileBytes.Length);
            ms.Position = 0;

            zipStream = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            // The scratch buffer takes up to 1,000,000 bytes a read and is refilled from its start.
            decompressedBytes = new byte[1000000];
            int bytesRead;
            numBytesRead = 0;
            // First pass, counting the decompressed length with a reused 1,000,000-byte scratch
            // buffer.
            while ((bytesRead = zipStream.Read(decompressedBytes, 0, decompressedBytes.Length)) > 0)
            {
                numBytesRead += bytesRead;
            }
            // Rewinds the compressed data for the second, filling pass.
            ms.Position = 0;

            // The decompressed content goes into the variable fileBytes
            decompressedzipStream =
                new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            fileBytes = new byte[numBytesRead];
            int offset = 0;
            // Fills fileBytes up to the measured length, continuing after short reads.
            while (offset < numBytesRead &&
                (bytesRead = decompressedzipStream.Read(fileBytes, offset, numBytesRead - offset)) > 0)
            {
                offset += bytesRead;
            }
            decompressedzipStream.Flush();

            fileTargetStream.Write(fileBytes, 0, fileBytes.Length);
            fileTargetStream.Flush();

            ms.Close();
            decompressedzipStream.Close();
            zipStream.Close();

            fileTargetStream.Flush();
            if (fileTargetStream != null)
            {
                fileTargetStream.Close();
            }
        }
        catch (System.IO.InvalidDataException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The file being read contains invalid data.");
        }
        catch (System.IO.FileNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error:The file specified was not found.");
        }
        catch (ArgumentException)
        {
            System.Windows.Forms.MessageBox.Show("!!!\nError: path is a zero-length string, contains only white space, or contains one or more invalid characters");
        }
        catch (PathTooLongException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path, file name, or both exceed the system-defined maximum length. For example, on Windows-based platforms, paths must be less than 248 characters, and file names must be less than 260 characters.");
        }
        catch (DirectoryNotFoundException)
        {
            System.Windows.Forms.MessageBox.Show("Error: The specified path is invalid, such as being on an unmapped drive.");
        }
        catch (IOException)
        {
            System.Windows.Forms.MessageBox.Show("Error: An I/O error occurred while opening the file.");
        }
        catch (UnauthorizedAccessException)
        {
            System.Windows.Forms.MessageBox.Show("Error: path specified a file that is read-only, the path is a directory, or caller does not have the required permissions.");
        }
        catch (IndexOutOfRangeException)
        {
            System.Windows.Forms.MessageBox.Show("Error: You must provide parameters for MyGZIP.");
        }
        finally
        {
            // Releases the target after a failure that was already reported; a second flush
            // error on a full disk is that same failure.
            if (fileTargetStream != null)
            {
                try { fileTargetStream.Close(); }
                catch (IOException) { }
            }
        }
    }

    /// <summary>
    /// Writes the bytes of filename to outfilename in reverse order; nothing catches exceptions
    /// here, so a missing file or a failed write reaches the caller.
    /// </summary>
    public void invererseFile()
    {
        byte[] fileBytes = null;
        FileStream fileSourceStream = null;

        fileSourceStream =
            new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
        fileBytes = new byte[fileSourceStream.Length];
        int numBytesRead = fileSourceStream.Read(fileBytes, 0, fileBytes.Length);
        // On a short read the target file is never created or touched.
        if (numBytesRead != fileBytes.Length)
        {
            fileSourceStream.Close();
            System.Windows.Forms.MessageBox.Show("Test Failed: Unable to read data from file");
        }
        else
        {
            fileSourceStream.Close();
            // Reverses the array in place before it is written out.
            inverseByteArr(fileBytes);
            FileStream fileTargetStream =
                new FileStream(outfilename, FileMode.Create, FileAccess.Write, FileShare.Write);
            fileTargetStream.Write(fileBytes, 0, fileBytes.Length);
            fileTargetStream.Close();
        }
    }

    /// <summary>
    /// Reverses inArr in place through a full copy, so each read comes from the unchanged copy; [1,
    /// 2, 3] becomes [3, 2, 1], and an empty array is left as it is.
    /// </summary>
    public void inverseByteArr(byte[] inArr)
    {
        int i;
        byte[] tempByteArr = null;
        tempByteArr = new byte[inArr.Length];
        for (i = 0; i < inArr.Length; i++) { tempByteArr[i] = inArr[i]; }
        // Index i takes the copy's byte at the mirror index Length - i - 1.
        for (i = 0; i < inArr.Length; i++) { inArr[i] = tempByteArr[inArr.Length - i - 1]; }
    }

    /// <summary>
    /// Returns a new array one byte longer with the stored checksum at index ChSumByteNumber and
    /// every later byte shifted up by one; inArr needs at least ChSumByteNumber bytes.
    /// </summary>
    public byte[] AddChSummByteFromFile(byte[] inArr, bool what)
    {
        byte[] tempByteArr = null;
        tempByteArr = new byte[inArr.Length + 1];
        int i;
        int chsumb = 0;
        // The stored field is read, not a fresh sum, so get_chSum or get_chSum_vs_outChByte with
        // the same flag must run first.
        if (what) { chsumb = chSumfilename; }
        else { chsumb = chSumoutfilename; }
        for (i = 0; i < ChSumByteNumber; i++)
        {
            tempByteArr[i] = inArr[i];
        }
        // For a 100-byte input the result has 101 bytes: indexes 0 to 42 are unchanged, 43 holds
        // the checksum and 44 to 100 hold the old bytes 43 to 99.
        tempByteArr[ChSumByteNumber] = (byte)chsumb;
        for (i = (ChSumByteNumber + 1); i < tempByteArr.Length; i++)
        {
            tempByteArr[i] = inArr[i - 1];
        }
        return tempByteArr;
    }

    /// <summary>
    /// Inserts btToAdd at posToAdd inside the same array; the length does not change, so the former
    /// last byte is pushed out by the shift.
    /// </summary>
    static public void AddChSummByteToArr(byte[] inArr, byte btToAdd, int posToAdd)
    {
        // Moves bytes posToAdd to Length - 2 one place right; Array.ConstrainedCopy handles the
        // overlap of source and target in one array.
        Array.ConstrainedCopy(inArr, posToAdd, inArr, (posToAdd + 1), inArr.Length - posToAdd - 1);
        inArr[posToAdd] = btToAdd;
    }

    /// <summary>
    /// Copy-based insert at any position that returns a new array one byte longer; posToAdd may
    /// range from 0 to inArr.Length.
    /// </summary>
    static public byte[] AddChSummByteFromArr(byte[] inArr, byte btToAdd, int posToAdd)
    {
        byte[] tempByteArr = null;
        tempByteArr = new byte[inArr.Length + 1];
        int i;
        for (i = 0; i < posToAdd; i++)
        {
            tempByteArr[i] = inArr[i];
        }
        // Bytes before posToAdd keep their index and every byte from posToAdd on moves up one, as
        // in AddChSummByteFromFile.
        tempByteArr[posToAdd] = btToAdd;
        for (i = (posToAdd + 1); i < tempByteArr.Length; i++)
        {
            tempByteArr[i] = inArr[i - 1];
        }
        return tempByteArr;
    }

    /// <summary>
    /// Undoes AddChSummByteFromFile: returns a new array one byte shorter with the byte at
    /// ChSumByteNumber dropped and later bytes moved down one place.
    /// </summary>
    public byte[] RemoveChSummByteFromFile(byte[] inArr, bool what)
    {
        int i;
        byte[] tempByteArr = null;
        tempByteArr = new byte[inArr.Length - 1];
        for (i = 0; i < ChSumByteNumber; i++)
        {
            tempByteArr[i] = inArr[i];
        }
        // Index i takes inArr[i + 1], skipping the checksum byte; for a 101-byte input the result
        // has 100 bytes.
        for (i = ChSumByteNumber; i < tempByteArr.Length; i++)
        {
            tempByteArr[i] = inArr[i + 1];
        }
        return tempByteArr;
    }

    /// <summary>
    /// Copy-based removal at any position; the returned array is one byte shorter and posToRemov
    /// must be a valid index of inArr.
    /// </summary>
    static public byte[] RemoveChSummByteFromArr(byte[] inArr, int posToRemov)
    {
        int i;


        byte[] tempByteArr = null;
        tempByteArr = new byte[inArr.Length - 1];
        for (i = 0; i < posToRemov; i++)
        {
            tempByteArr[i] = inArr[i];
        }
        for (i = posToRemov; i < tempByteArr.Length; i++)
        {
            tempByteArr[i] = inArr[i + 1];
        }
        return tempByteArr;
    }

    /// <summary>
    /// In-place removal: bytes after posToRemov move down one place, and since the length stays the
    /// same the last element keeps its old value.
    /// </summary>
    static public void RemoveChSummByteToArr(byte[] inArr, int posToRemov)
    {
        // Copies Length - posToRemov - 1 bytes, so removing from the last index copies nothing.
        Array.ConstrainedCopy(inArr, (posToRemov + 1), inArr, posToRemov, inArr.Length - posToRemov - 1);
    }

    /// <summary>
    /// Reads the chosen file whole and adds all its bytes into one byte, then keeps the sum in the
    /// matching field for AddChSummByteFromFile.
    /// </summary>
    public byte get_chSum(bool what)
    {
        byte result;
        byte[] tempArr;
        int i;
        FileStream fileSourceStream = null;
        string myfilename = null;
        if (what) { myfilename = filename; }
        else { myfilename = outfilename; }
        fileSourceStream = new FileStream(myfilename, FileMode.Open, FileAccess.Read, FileShare.Read);
        tempArr = new byte[fileSourceStream.Length];
        fileSourceStream.Read(tempArr, 0, tempArr.Length);
        fileSourceStream.Close();

        result = 0;
        // Byte addition wraps modulo 256 in the default unchecked context; bytes 200 and 100 give
        // 44, and an empty file gives 0.
        for (i = 0; i < tempArr.Length; i++)
        {
            result += tempArr[i];
        }
        // Each call replaces the stored value for that file, whichever of the two checksum methods
        // produced it.
        if (what) { chSumfilename = result; }
        else { chSumoutfilename = result; }
        return result;
    }

    /// <summary>
    /// Same wrapping byte sum over an array, with no file access and no stored state.
    /// </summary>
    static public byte get_chSum(byte[] inArr)
    {
        int i;
        byte result;

        result = 0;
        for (i = 0; i < inArr.Length; i++)
        {
            result += inArr[i];
        }
        return result;
    }

    /// <summary>
    /// Wrapping byte sum that skips index myChBytePos, so an array holding its checksum there can
    /// be checked against it; a position outside the array skips nothing.
    /// </summary>
    static public byte get_chSum_vs_outChByte(byte[] inArr, int myChBytePos)
    {
        int i;
        byte result;

        result = 0;
        for (i = 0; i < inArr.Length; i++)
        {
            // With bytes [10, 20, 30] and position 1 the result is 40.
            if (i != myChBytePos)
            {
                result += inArr[i];
            }
        }
        return result;
    }

    /// <summary>
    /// File version of the sum that skips the checksum position: reads the chosen file whole and
    /// adds every byte except the one at ChSumByteNumber.
    /// </summary>
    public byte get_chSum_vs_outChByte(bool what)
    {
        int i;
        byte result;
        byte[] tempArr;
        FileStream fileSourceStream = null;
        string myfilename = null;
        if (what) { myfilename = filename; }
        else { myfilename = outfilename; }
        fileSourceStream = new FileStream(myfilename, FileMode.Open, FileAccess.Read, FileShare.Read);
        tempArr = new byte[fileSourceStream.Length];
        fileSourceStream.Read(tempArr, 0, tempArr.Length);
        fileSourceStream.Close();

        result = 0;
        for (i = 0; i < tempArr.Length; i++)
        {
            // A file shorter than 44 bytes has no byte at that index, so all its bytes are summed.
            if (i != ChSumByteNumber)
            {
                result += tempArr[i];
            }
        }
        // Overwrites the same field as get_chSum, so AddChSummByteFromFile inserts whichever of
        // the two sums ran last.
        if (what) { chSumfilename = result; }
        else { chSumoutfilename = result; }
        return result;
    }

    /// <summary>
    /// Exposes the shared checksum position so callers can pass it to the static insert, remove and
    /// sum helpers.
    /// </summary>
    static public int get_pos_ch_byte()
    {
        return ChSumByteNumber;
    }
}
