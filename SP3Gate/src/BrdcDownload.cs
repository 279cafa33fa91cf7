/*
 * Fetches one compressed daily file over FTP for the set year and doy, then optionally runs an
 * external archiver to extract it. StartDownload runs Start on a new thread. Start builds the
 * local folder and the remote path, streams the response into the outputStream field, and posts
 * progress and errors to MailBox. GetUrl rebuilds the same remote address to prefix error
 * messages. Set year, doy and the connection fields before calling StartDownload, because Start
 * reads them and also extends filePath.
 */
using System;
using System.IO;
using System.Threading;
using System.Net;
using System.Diagnostics;

namespace SP3Gate
{
    public class BrdcDownload
    {
        /// <summary>
        /// Idle thread until StartDownload replaces it with one running Start.
        /// </summary>
        public Thread workerThread = new Thread(fun);
        public bool isautounzip = true;
        public string zipExePath = @"C:\Program Files\WinRAR\WinRAR.exe";
        public string Host = "igs.ensg.ign.fr";
        public string User = "anonymous";
        public string Pass = "user@mail.example";
        public string filePath = "d:\\IGS\\brdc";
        /// <summary>
        /// year and doy must be set before StartDownload. doy is padded to three digits in remote
        /// and file names, but not in the local folder name.
        /// </summary>
        public int year = 0;
        public int doy = 0;

        public static void fun()
        { 
        }

        /// <summary>
        /// The object parameter lets this method match ParameterizedThreadStart, so StartDownload
        /// can pass it to new Thread. Its argument is never read.
        /// </summary>
        public void Start(Object kk)
        {
            try
            {
                // Folder is year_doy with an unpadded doy, e.g. 2015 and 5 give "2015_5\". A
                // second Start appends another folder.
                filePath = filePath + Path.DirectorySeparatorChar + year.ToString("d4") + "_" + doy.ToString("d1")+Path.DirectorySeparatorChar;
                bool ss = Directory.Exists(filePath);
                if (!ss)
                {
                    Directory.CreateDirectory(filePath);
                }
                string strPath = "pub/igs/data/" + year.ToString("d4") + '/' + doy.ToString("d3") + '/';
                // Example: year 2015, doy 5 gives remote "pub/igs/data/2015/005/brdc0050.15n.Z".
                string url = strPath + "brdc" + doy.ToString("d3") + '0' + '.' + year.ToString("d4").Substring(2, 2) + 'n' + '.' + 'Z';
                string localZipfileNameBrdc = "brdc" + doy.ToString("d3") + '0' + '.' + year.ToString("d4").Substring(2, 2) + 'n' + '.' + 'Z';
                // The same name as localZipfileNameBrdc without the .Z suffix. Its presence marks
                // the work as done.
                string localfileNameBrdc = "brdc" + doy.ToString("d3") + '0' + '.' + year.ToString("d4").Substring(2, 2) + 'n';
                // The .Z file is created or emptied here, before the existence check below, so it
                // exists even when the download is skipped.
                outputStream = new FileStream(filePath + Path.DirectorySeparatorChar + localZipfileNameBrdc, FileMode.Create);

                // If the extracted file already exists, nothing is fetched and only a notice is
                // posted.
                if (!File.Exists(filePath + Path.DirectorySeparatorChar + localfileNameBrdc))
                {
                    FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + Host + "/" + url));
                    ftp.Method = WebRequestMethods.Ftp.DownloadFile;
                    ftp.UseBinary = true;
                    // Twenty minutes, in milliseconds.
                    ftp.Timeout = 1200000;
                    ftp.Credentials = new NetworkCredential(User, Pass);
                    FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
                    Stream stream = response.GetResponseStream();
                    try
                    {
                        long totalBytes = response.ContentLength;
                        int buffersize = 2048;
                        byte[] buffer = new byte[buffersize];
                        int readcount;

                        // Read returns 0 at end of stream, which ends the loop. A short read is
                        // written with its actual count.
                        readcount = stream.Read(buffer, 0, buffersize);
                        while (readcount > 0)
                        {
                            // Written straight to disk chunk by chunk, unlike the SP3 download.
                            outputStream.Write(buffer, 0, readcount);
                            readcount = stream.Read(buffer, 0, buffersize);
                        }

                        // Reached only when the whole stream was copied without an exception.
                        MailBox.AddMessage(SP3Gate.Properties.Resources.strhasDownload + localZipfileNameBrdc);
                    }
                    catch (Exception e)
                    {
                        // A copy failure is reported here, and finally still runs, so the streams
                        // close and extraction is still attempted.
                        MailBox.AddMessage(GetUrl() + e.Message);
                    }
                    finally
                    {
                        // Closing outputStream before the archiver starts flushes the written
                        // bytes to the .Z file.
                        stream.Close();
                        outputStream.Close();
                        response.Close();
                        if (isautounzip)
                        {
                            if (!File.Exists(filePath + Path.DirectorySeparatorChar + localfileNameBrdc))
                            {
                                string strZipPath = zipExePath;
                                string strFileName = "brdc" + doy.ToString("d3") + '0' + '.' + year.ToString("d4").Substring(2, 2) + 'n' + '.' + 'Z';
                                string strFilePath = filePath;
                                // filePath already ends with '\' and another one is added; Windows
                                // accepts the doubled separator.
                                string CmdLine = " e  " + strFilePath + Path.DirectorySeparatorChar + strFileName + " " + strFilePath;
                                // The archiver runs only when its executable, the .Z file and the
                                // folder all exist. Otherwise nothing is reported.
                                if (File.Exists(strZipPath) && File.Exists(strFilePath + Path.DirectorySeparatorChar + strFileName) && Directory.Exists(strFilePath))
                                {
                                    Process UzipFile = new Process();
                                    UzipFile.StartInfo.FileName = strZipPath;
                                    UzipFile.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    UzipFile.StartInfo.Arguments = CmdLine;
                                    UzipFile.Start();
                                    // Start returns whether or not the archiver has finished, and
                                    // its exit code is not checked.
                                    UzipFile.WaitForExit(20000);  //设置等待解压时间为20秒
                                }
                            }
                        }
                    }
                }
                else
                {
                    // This message is a fixed literal, not taken from Resources.
                    MailBox.AddMessage("已存在:" + localfileNameBrdc);
                }
            }
            catch (Exception e)
            {
                // Errors are posted as the URL directly followed by the exception message.
                MailBox.AddMessage(GetUrl() + e.Message);
                // Reached when connecting, getting the response, or creating the folder or the .Z
                // file fails. outputStream is still null if no stream was ever opened.
                if (outputStream != null)
                {
                    if (outputStream.CanWrite)
                    {
                        outputStream.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same address that Start requests, with the ftp scheme and Host in front. It
        /// is used as the prefix of error messages.
        /// </summary>
        public string GetUrl()
        {
            string strPath = "pub/igs/data/" + year.ToString("d4") + '/' + doy.ToString("d3") + '/';
            string url = "ftp://" + Host + "/" + strPath + "brdc" + doy.ToString("d3") + '0' + '.' + year.ToString("d4").Substring(2, 2) + 'n' + ".Z";
            return url;
        }


        /// <summary>
        /// Kept as a field so the outer catch in Start can close it. It is replaced on each Start.
        /// </summary>
        private FileStream outputStream;

        public void StartDownload()
        {
            // Each call creates a fresh thread. An earlier thread that is still running is not
            // stopped, and both would share filePath and outputStream.
            workerThread = new Thread(Start);
            workerThread.Start();
        }
    }
}
