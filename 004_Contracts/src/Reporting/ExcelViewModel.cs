/*
 * Pairs a file name with the file's contents held as a string.
 */
namespace Contracts.Reporting
{
    using Common.Data;

    public class ExcelViewModel
    {
        public string FileName { get; set; }
        public string File { get; set; }
    }
}
