/*
 * Checks files picked in the browser before they are used and reports the first rule broken by
 * throwing one of four empty exception types, so callers tell failures apart only by which type
 * they catch. Every list check runs in the same order: empty list, count limit, then type or
 * extension per file, then the summed size against a megabyte limit. The general overloads compare
 * each file's browser-reported content type with the caller's list, while the PXP and KML/SHP
 * variants look only at the file name's extension. ContentType holds strings callers can pass as
 * allowed types.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace Zaldetor.Web.UI.Commons.Client.Validation;

public class FileValidator
{
    /// <summary>
    /// Thrown when the list is empty; like the other three, it carries no message, so the type
    /// alone says which rule failed.
    /// </summary>
    public class NoFileException : Exception
    {
    }

    public class TooManyFilesException : Exception
    {
    }

    public class InvalidFileTypeException : Exception
    {
    }

    public class FilesTooBigException : Exception
    {
    }

    /// <summary>
    /// fileCount is an inclusive upper limit, and maxFileSize applies to all files together, not to
    /// each one.
    /// </summary>
    public static void Validate(IReadOnlyList<IBrowserFile> files, int fileCount, string[] fileTypes, double maxFileSize)
    {
        //Check that at least one file has been given.
        if (files.Count == 0)
        {
            throw new NoFileException();
        }

        //Check that there are not too many files.
        if (files.Count > fileCount)
        {
            throw new TooManyFilesException();
        }

        //Check the file types.
        long fileSize = 0;
        // This loop both checks types and sums sizes, so it stops at the first rejected file, and
        // the size rule is only reached when every file passed.
        foreach (var file in files)
        {
            // Matching is exact and case-sensitive, so an empty fileTypes array rejects every
            // file.
            if (!fileTypes.Contains(file.ContentType))
            {
                throw new InvalidFileTypeException();
            }
            fileSize += file.Size;
        }

        //Check file size.
        if (ConvertBytesToMegabytes(fileSize) > maxFileSize)
        {
            // Only a total strictly above the limit fails; a total exactly equal to maxFileSize
            // passes.
            throw new FilesTooBigException();
        }
    }

    public static void ValidatePXPFile(IReadOnlyList<IBrowserFile> files, int fileCount, double maxFileSize)
    {
        //Check that at least one file has been given.
        if (files.Count == 0)
        {
            throw new NoFileException();
        }

        //Check that there are not too many files.
        if (files.Count > fileCount)
        {
            throw new TooManyFilesException();
        }

        //Check the file types.
        long fileSize = 0;
        foreach (var file in files)
        {

            // GetExtension keeps the leading dot and gives an empty string for a name without one,
            // which then fails the check.
            var extension = Path.GetExtension(file.Name);

            // The comparison ignores case, so a file named map.PXP is accepted.
            if (!string.Equals(extension, ".pxp", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidFileTypeException();
            }
            fileSize += file.Size;
        }

        //Check file size.
        if (ConvertBytesToMegabytes(fileSize) > maxFileSize)
        {
            throw new FilesTooBigException();
        }
    }

    public static void ValidateKMLSHPFile(IReadOnlyList<IBrowserFile> files, int fileCount, double maxFileSize)
    {
        //Check that at least one file has been given.
        if (files.Count == 0)
        {
            throw new NoFileException();
        }

        //Check that there are not too many files.
        if (files.Count > fileCount)
        {
            throw new TooManyFilesException();
        }

        //Check the file types.
        long fileSize = 0;
        foreach (var file in files)
        {
            var extension = Path.GetExtension(file.Name);
            var kmlshpFile = new List<string> { ".kml", ".shp" };

            // Only the extension decides here, and it is also case-sensitive; the content type is
            // ignored.
            if (!kmlshpFile.Contains(extension))
            {
                throw new InvalidFileTypeException();
            }
            fileSize += file.Size;
        }

        //Check file size.
        if (ConvertBytesToMegabytes(fileSize) > maxFileSize)
        {
            throw new FilesTooBigException();
        }
    }

    /// <summary>
    /// This form has no empty or count check, and the size limit applies to this one file.
    /// </summary>
    public static void Validate(IBrowserFile file, string[] fileTypes, double maxFileSize)
    {
        //Check the file types.
        if (!fileTypes.Contains(file.ContentType))
        {
            throw new InvalidFileTypeException();
        }

        //Check file size.
        if (ConvertBytesToMegabytes(file.Size) > maxFileSize)
        {
            throw new FilesTooBigException();
        }
    }

    public static double ConvertBytesToMegabytes(long bytes)
    {
        // Binary megabytes in single precision: 5,242,880 bytes / 1024 = 5120, / 1024 = 5.0, so a
        // limit of 5 still passes.
        return bytes / 1024f / 1024f;
    }

    /// <summary>
    /// Validate compares these strings with the browser-reported content type exactly.
    /// </summary>
    public static class ContentType
    {
        public const string XCompressedZip = "application/x-zip-compressed";
        public const string Zip = "application/zip";
        public const string OSZip = "application/octet-stream";
        public const string XZip = "multipart/x-zip";
        public const string Pdf = "application/pdf";
        public const string PXP = "application/pxp";
        public const string KML = "application/vnd.google-earth.kml+xml";
        public const string SHP = "application/vnd.google-earth.shp+xml";
        public const string Doc = "application/msword";
        public const string DocX = "application/vnd.openxmlformats-officedocument.wordprocessingml.document";
        public const string Csv = "text/csv";
        public const string Xls = "application/vnd.ms-excel";
        public const string Xlsx = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
        public const string PNG = "image/png";
        public const string JPG = "image/jpg";
        public const string JPEG = "image/jpeg";

    }
}
