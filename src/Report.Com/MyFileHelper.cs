/*
 * Wraps System.IO calls for deleting a folder tree and reading a whole file into memory.
 */
using System.IO;

namespace Report.Com
{
    public class MyFileHelper
    {
        //删除文件夹及其中的全部文件
        public static void DeleteFolder(string dirPath)
        {
            if (Directory.Exists(dirPath))
            {
                // With recursive set to true, subfolders are deleted too. A folder that does not
                // exist is skipped without error.
                Directory.Delete(dirPath, true);
            }
        }

        //读取文件为字节数组
        public static byte[] FileToStreamByte(string fileName)
        {
            return File.ReadAllBytes(fileName);
        }
    }
}
