/*
 * Maps a command string to a new uploader or downloader object; an unknown command, including
 * null, matches no case and yields null.
 */
namespace NgProg.Core
{
    public class NgProgManagersFactory
    {
        public static BaseUploaderDownloader CreateManager(string command)
        {
            switch (command)
            {
                case "download":
                    return new ApplicationDownloader();                    
                case "upload":
                    return new ApplicationUploader();
                case "download_code":
                    return new CodeDownloader();
                case "upload_code":
                    return new CodeUploader();                
            }
            // Callers must check for null here before using the manager.
            return null;
        }
    }
}
