/*
 * Checks an FTP server for a newer release of an application. The caller builds a PxUpdaterChecker
 * with a server path and credentials, then calls CheckUpdateInfo with an application name and its
 * current version. That method uses CopyFileFromRemote to download the application's
 * CurrentVersion.xml to a local file, reads the version numbers into LastVersion, deletes the file
 * and returns a PxUpdaterCheckerError code.
 */
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Xml;

namespace Velrazo.UpdateChecker
{
    /// <summary>
    /// Result codes of CheckUpdateInfo. NO_ERROR is also returned when the remote version is equal
    /// or older, and NEW_VERSION when it is newer.
    /// </summary>
    public class PxUpdaterCheckerError
    {
        public const Int32 NO_ERROR = 0;
        public const Int32 REMOTE_FILE_NOT_FOUND = 1;
        public const Int32 REMOTE_FILE_NOT_VALID = 2;
        public const Int32 NEW_VERSION = 3;
    }

    public class PxUpdaterChecker
    {
        /// <summary>
        /// Application setting that, when set, points the check at another server than the
        /// address given by the caller.
        /// </summary>
        public const String ServerSetting = "UpdateServerPath";

        public PxUpdaterChecker(String src, String user, String psw)
        {
            // A non-empty app setting wins over src. A missing or empty one leaves src in use.
            String setting = ConfigurationManager.AppSettings[ServerSetting];
            SourceFolder = String.IsNullOrEmpty(setting) ? src : setting;
            User = user;
            Password = psw;
        }

        private String SourceFolder { get; set; }
        private String User { get; set; }
        private String Password { get; set; }

        /// <summary>
        /// Set by CheckUpdateInfo from the downloaded file. It stays null until a file has been
        /// loaded and keeps its previous value when a download fails.
        /// </summary>
        public Version LastVersion { get; private set; }

        public Int32 CheckUpdateInfo(String appName, Version ver)
        {
            String src = Path.Combine(SourceFolder, appName);
            src = Path.Combine(src, "CurrentVersion.xml");
            // This is a relative path, so the copy lands in the process's current directory.
            // GetDirectoryName gives an empty string for it, so CopyFileFromRemote creates no
            // folder.
            String dest = @"CheckFile.xml";

            // Any failure to create the local file or to download into it maps to
            // REMOTE_FILE_NOT_FOUND.
            Boolean downloadOk = CopyFileFromRemote(src, dest);
            if (!downloadOk)
            {
                return PxUpdaterCheckerError.REMOTE_FILE_NOT_FOUND;
            }

            Int32 retCode = PxUpdaterCheckerError.NO_ERROR;
            XmlDocument docXml = new XmlDocument();
            try
            {
                docXml.Load(dest);
                XmlNodeList elemList = docXml.GetElementsByTagName("VersionData");
                if (elemList != null)
                {
                    this.LastVersion = new Version();
                    Int32 major = 0;
                    Int32 minor = 0;
                    Int32 build = 0;
                    Int32 revision = 0;
                    // Only the first VersionData element is read. Children with other names are
                    // ignored, and a missing part stays 0.
                    if (elemList.Count > 0)
                    {
                        foreach (XmlNode node in elemList[0].ChildNodes)
                        {
                            if (node.Name == "Major")
                            {
                                // An empty or non-numeric value makes Convert.ToInt32 throw, and
                                // the catch turns that into REMOTE_FILE_NOT_VALID. A negative
                                // value makes the Version constructor throw the same way.
                                major = Convert.ToInt32(node.InnerText);
                            }
                            else if (node.Name == "Minor")
                            {
                                minor = Convert.ToInt32(node.InnerText);
                            }
                            else if (node.Name == "Build")
                            {
                                build = Convert.ToInt32(node.InnerText);
                            }
                            else if (node.Name == "Revision")
                            {
                                revision = Convert.ToInt32(node.InnerText);
                            }
                        }
                    }

                    LastVersion = new Version(major, minor, build, revision);
                    if (this.LastVersion > ver)
                    {
                        retCode = PxUpdaterCheckerError.NEW_VERSION;
                    }

                    File.Delete(dest);
                }
            }
            catch (Exception ex)
            {
                // The local copy is also removed when loading or parsing fails.
                File.Delete(dest);
                retCode = PxUpdaterCheckerError.REMOTE_FILE_NOT_VALID;
            }

            return retCode;
        }

        private Boolean CopyFileFromRemote(string source, string destination)
        {
            ReadLenFile(source);
            FileStream target = null;
            Int32 bytesRead = 0;
            Int32 buffLength = 2048;
            try
            {
                // A copy left by an earlier run is removed before the new file is created.
                if (File.Exists(destination))
                {
                    File.Delete(destination);
                }

                string directory = Path.GetDirectoryName(destination);

                if (!string.IsNullOrEmpty(directory) &&
                    !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                target = new FileStream(destination, FileMode.Create);
            }
            catch (Exception ex)
            {
                return false;
            }
            

            try
            {
                // Downloads in binary mode with the stored credentials. Each chunk of up to 2048
                // bytes is written until Read returns 0 at the end of the remote stream.
                var ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(source));
                ftpRequest.UseBinary = true;
                ftpRequest.Credentials = new NetworkCredential(this.User, this.Password);
                ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                var ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                Stream dataStream = ftpResponse.GetResponseStream();

                byte[] buffer = new byte[buffLength];
                bytesRead = dataStream.Read(buffer, 0, buffLength);
                while (bytesRead > 0)
                {
                    target.Write(buffer, 0, bytesRead);
                    bytesRead = dataStream.Read(buffer, 0, buffLength);
                }

                dataStream.Close();
                target.Flush();
                target.Close();
                ftpResponse.Close();
            }
            catch (Exception ex)
            {
                // Releases the local file after a failed transfer.
                target.Close();
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Asks the server for the remote file's size, using no proxy. Any failure returns 60000
        /// instead of throwing.
        /// </summary>
        private long ReadLenFile(string RemotePath)
        {
            try
            {
                var ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(RemotePath));
                ftpRequest.Proxy = null;
                ftpRequest.UseBinary = false;
                ftpRequest.Credentials = new NetworkCredential(this.User, this.Password);
                ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
                var ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                ftpResponse.Close();
                return ftpResponse.ContentLength;
            }
            catch
            {
                return 60000;
            }
        }
    }
}
