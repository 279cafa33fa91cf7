/*
 * Downloads one SP3 file per instance over FTP on a worker thread. The caller sets week, day,
 * sp3Type and sp3time, then calls StartDownload. Start tries up to three mirrors in turn, keeps
 * the compressed file under filePath\week, can extract it with an external archiver, and posts a
 * success or failure line to MailBox. The same file defines the JDtime, GPStime and UTCtime
 * structs used by TimeTrans. A success message uses them to convert the file's GPS week and hour
 * into a calendar time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;

namespace SP3Gate
{
    public class SP3Download
    {
        /// <summary>
        /// A placeholder thread that runs the empty fun; StartDownload replaces it with a thread
        /// that runs Start.
        /// </summary>
        public Thread workerThread = new Thread(fun);

        public bool isautounzip = true;
        public string sp3Type = "igs";
        /// <summary>
        /// Becomes part of the file name. If it is longer than two characters, its characters 1 and
        /// 2 are read as an hour, so "_00" gives hour 0 and "_12" gives hour 12.
        /// </summary>
        public string sp3time = "_00";
        public string Host = "";
        public string User = "anonymous";
        public string Pass = "guest@mail.example";
        /// <summary>
        /// Base folder. Start appends the four-digit week folder to it.
        /// </summary>
        public string filePath = "d:\\IGS\\SP3";
        public int week = 0;
        public int day = 0;

        /// <summary>
        /// The extractor is started with the arguments " e &lt;archive&gt; &lt;folder&gt;".
        /// </summary>
        public static string zipExePath = @"C:\Program Files\WinRAR\WinRAR.exe";
        /// <summary>
        /// Mirror index 0 to 2, static and so shared by all instances. Start begins each run at
        /// mirror 0 and increments it.
        /// </summary>
        public static int HostNO = 2;
        /// <summary>
        /// When set (host or host:port), the server asked in place of every mirror.
        /// </summary>
        public static string FtpHost = "";

        /// <summary>
        /// Set inside the mirror loop and read after it, to check whether the extracted file
        /// exists.
        /// </summary>
        private string localfileNameSp3;
        /// <summary>
        /// A field so that both catch blocks and the finally block can close it. It stays null
        /// until a compressed file is first created.
        /// </summary>
        private FileStream outputStream;

        public static void fun()
        {
        }

        /// <summary>
        /// Runs on the worker thread. For each mirror in turn, it requests the file, reads the
        /// whole response into memory, writes it only if neither local file exists, and then tries
        /// to extract it. The loop stops once the extractor has been launched, or after mirror 2.
        /// </summary>
        public void Start(Object k)
        {
            // "d4" pads the week to four digits, so week 987 gives "0987". The path ends in a
            // separator, which CmdLine relies on when it joins strFilePath and strFileName.
            filePath = filePath + Path.DirectorySeparatorChar+week.ToString("d4")+Path.DirectorySeparatorChar;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            bool hasDownloaded = false;
            // HostNO is static, so any other instance running Start at the same time reads and
            // changes the same counter.
            HostNO = 0;

            do
            {
                string strPath = "";
                #region 设置FTP路径
                if (HostNO == 0)
                {
                    Host = "garner.ucsd.edu";
                    strPath = "pub/products/" + week.ToString("d4") + "/";
                }
                else if (HostNO == 1)
                {
                    Host = "igs.ensg.ign.fr";
                    strPath = "pub/igs/products/" + week.ToString("d4") + "/";
                }
                else if(HostNO==2)
                {
                    Host = "cddis.gsfc.nasa.gov";
                    strPath = "pub/gps/products/" + week.ToString("d4") + "/";
                }
                #endregion
                // FtpHost replaces only the server name. strPath still follows the mirror for this
                // pass, so each pass asks the same server with a different directory layout.
                if (FtpHost != "") Host = FtpHost;
                //构成url
                string url = strPath + sp3Type + week.ToString("d4") + day.ToString("d1") + sp3time + ".sp3.Z";
                //本地压缩文件
                string localZipfileNameSp3 = sp3Type +week.ToString("d4") + day.ToString("d1") + sp3time + ".sp3.Z";
                //本地未压缩文件
                localfileNameSp3 = sp3Type + week.ToString("d4") + day.ToString("d1") + sp3time + ".sp3";

                try
                {
                    // Any failure while connecting, logging in, finding the file or waiting past
                    // the 60-second timeout goes to the outer catch. That catch removes a partial
                    // compressed file, and the loop moves to the next mirror.
                    FtpWebRequest ftp = (FtpWebRequest)FtpWebRequest.Create(new Uri("ftp://" + Host + "/" + url));
                    ftp.Method = WebRequestMethods.Ftp.DownloadFile;
                    ftp.UseBinary = true;
                    ftp.Timeout = 60000;
                    ftp.Credentials = new NetworkCredential(User, Pass);
                    FtpWebResponse response = (FtpWebResponse)ftp.GetResponse();
                    Stream streamResponse = response.GetResponseStream();

                    try
                    {
                        //字节数
                        long totalBytes = response.ContentLength;
                        //缓存大小
                        int bufferSize = 2048;
                        //缓存区
                        byte[] buffer = new byte[bufferSize];
                        //每次裁剪的大小
                        int readCount = streamResponse.Read(buffer, 0, bufferSize);

                        //字节列表
                        List<byte> byteList = new List<byte>();
                        byteList.Clear();

                        // The whole body is collected before anything is written, so a read error
                        // throws before any local file is created.
                        while (readCount > 0)
                        {
                            for (int i = 0; i < readCount; i++)
                            {
                                byteList.Add(buffer[i]);
                            }

                            readCount = streamResponse.Read(buffer, 0, bufferSize);
                        }

                        //如果文件已经存在，表示数据已经下载完毕，不进行任何操作
                        if (!File.Exists(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3))
                        {
                            //如果无压缩的文件已经存在，表明已经解压下载完成了，不向邮箱输出信息
                            if (!File.Exists(filePath + Path.DirectorySeparatorChar + localfileNameSp3))
                            {
                                //建立压缩文件流
                                outputStream = new FileStream(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3, FileMode.Create);

                                // The stream is not closed here; the finally block closes it.
                                for (int i = 0; i < byteList.Count; i++)
                                {
                                    outputStream.WriteByte(byteList[i]);
                                }

                                // The hour builds a GPS time of week = day*86400 + hour*3600. For
                                // day 3 and "_12" that is 259200 + 43200 = 302400 seconds. The GPS
                                // time is then converted to a calendar time for the message.
                                if (sp3time.Length > 2)
                                {
                                    GPStime gt = new GPStime(week, day * 24 * 3600 + double.Parse(sp3time.Substring(1, 2)) * 3600);
                                    UTCtime ut = TimeTrans.JDTime2CMTime(TimeTrans.GPSTime2JDTime(gt));
                                    MailBox.AddMessage(SP3Gate.Properties.Resources.strFinished + localZipfileNameSp3 + "   " + ut.ToString() + "   " + System.DateTime.Now.ToString());
                                }
                                else
                                {
                                    // GetUrl builds the URL from the current HostNO, and as it
                                    // does so it also resets Host.
                                    MailBox.AddMessage(SP3Gate.Properties.Resources.strFinished + GetUrl());
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Removing the partial compressed file matters because the check above
                        // treats an existing .sp3.Z file as a finished download.
                        if (outputStream != null)
                        {
                            if (outputStream.CanWrite)
                            {
                                outputStream.Close();
                            }
                        }
                        if (File.Exists(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3))
                        {
                            File.Delete(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3);
                        }
                    }
                    finally
                    {
                        // The finally block runs after both success and an inner failure.
                        // Extraction is still attempted either way, but the check at 316 needs the
                        // compressed file and the extractor executable to exist.
                        streamResponse.Close();
                        if (outputStream != null)
                        {
                            outputStream.Close();
                        }
                        response.Close();

                        #region 必要时解压下载的压缩文件
                        //若已经下载文件，并且文件不存在，进行解压
                        if (isautounzip)
                        {
                            if (!File.Exists(filePath + Path.DirectorySeparatorChar + localfileNameSp3))
                            {
                                string strZipPath = zipExePath;
                                string strFileName = sp3Type +week.ToString("d4") + day.ToString("d1") + sp3time + ".sp3.Z";
                                string strFilePath = filePath;
                                string CmdLine = " e  " + strFilePath + strFileName + " " + strFilePath;
                                if (File.Exists(strZipPath) && File.Exists(strFilePath + Path.DirectorySeparatorChar + strFileName) && Directory.Exists(strFilePath))
                                {
                                    Process UzipFile = new Process();
                                    UzipFile.StartInfo.FileName = strZipPath;
                                    UzipFile.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                                    UzipFile.StartInfo.Arguments = CmdLine;
                                    UzipFile.Start();
                                    // Waits up to 20 seconds and does not read the exit code.
                                    // hasDownloaded is set once the process has started, whatever
                                    // it produces, and that ends the mirror loop.
                                    UzipFile.WaitForExit(20000);  //设置等待解压时间为20秒
                                    hasDownloaded = true;
                                }
                            }
                        }
                        #endregion
                    }
                }
                catch (Exception e)
                {
                    if (outputStream != null)
                    {
                        if (outputStream.CanWrite)
                        {
                            outputStream.Close();
                        }
                    }

                    if (File.Exists(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3))
                    {
                        File.Delete(filePath + Path.DirectorySeparatorChar + localZipfileNameSp3);
                    }
                }

                // The loop continues only while HostNO is 0 to 2 and no extractor has been
                // launched.
                HostNO++;
            }
            while(HostNO<=2 && !hasDownloaded);

            // The failure message is posted only if the extracted file is missing and all three
            // mirrors were tried (HostNO is 3). If the run stopped early after launching the
            // extractor, nothing is posted here.
            if (!File.Exists(filePath + Path.DirectorySeparatorChar + localfileNameSp3))
            {
                if(HostNO==3)MailBox.AddMessage(SP3Gate.Properties.Resources.strFailed + GetUrl());
            }
        }

        public string GetUrl()
        {
            string strPath = "";
            if (HostNO == 0)
            {
                Host = "garner.ucsd.edu";
                strPath = "pub/products/" + week.ToString("d4") + "/";
            }
            else if (HostNO == 1)
            {
                Host = "igs.ensg.ign.fr";
                strPath = "pub/igs/products/" + week.ToString("d4") + "/";
            }
            else if (HostNO == 2)
            {
                Host = "cddis.gsfc.nasa.gov";
                strPath = "pub/gps/products/" + week.ToString("d4") + "/";
            }

            if (FtpHost != "") Host = FtpHost;
            string url = "ftp://" + Host + "/" + strPath + sp3Type + week.ToString("d4") + day.ToString("d1") + sp3time + ".sp3.Z";
            return url;
        }


        public void StartDownload()
        {
            // Each call creates a new thread that runs Start through ParameterizedThreadStart.
            // Start receives null as its argument.
            workerThread = new Thread(Start);
            workerThread.Start();
        }

        public void StopDownload()
        {
            // Abort raises ThreadAbortException inside Start. Start's catch blocks can then close
            // the stream and delete a partial compressed file, and its finally block still runs.
            workerThread.Abort();
        }
    }


    /// <summary>
    /// 儒略时结构
    /// </summary>
    public struct JDtime    //  Z_Julius
    {
        /// <summary>
        /// With sn it forms the time: N counts whole days and sn counts seconds into the day.
        /// CMTime2JDTime makes sn start at noon.
        /// </summary>
        public int N;  //儒略时的天数
        public double sn; //一天中的可以确定不到毫秒的秒数

        /// <summary>
        /// pjd对应的秒计数 （从公元前4708-1-1 12：00到pjd所对应的秒数）
        /// </summary>
        /// <returns></returns>
        public long GetSeconds()
        {
            // N is cast to long before it is multiplied. A day count near 2.45e6 times 86400 gives
            // about 2.1e11, which would overflow an int.
            return (long)N * 24 * 3600 + (int)sn;
        }
        public double ds;  //毫秒数
    };

    /// <summary>
    /// GPS时间结构
    /// </summary>
    public struct GPStime   //GPS_Time
    {
        /// <summary>
        /// A struct constructor must assign every field, so ds is set to zero.
        /// </summary>
        public GPStime(int iwn, double ins)
        {
            this.wn = iwn;
            this.s = ins;
            this.ds = 0.0;
        }

        /// <summary>
        /// 积累GPS周
        /// </summary>
        public int wn;  
        /// <summary>
        /// 所处GPS周中的第几秒
        /// </summary>
        public double s;  

        public int GetSeconds()
        {
            // This uses int arithmetic. wn*604800 stays within int.MaxValue up to week 3550; week
            // 2100 gives 1,270,080,000.
            return wn * 7 * 24 * 3600 + (int)s;
        }

        /// <summary>
        /// 获取GPS时的day of week
        /// </summary>
        public int GetDayofWeek()
        {
            // Whole days into the week; s = 302400 gives day 3.
            return (int)(s/3600/24);
        }

        public double ds;  //所可以获取的小数点秒
    };

    /// <summary>
    /// 公历时结构
    /// </summary>
    public struct UTCtime   //Cal_Time
    {
        /// <summary>
        /// 年
        /// </summary>
        public double Y;
        /// <summary>
        /// 月
        /// </summary>
        public double M;
        /// <summary>
        /// 日
        /// </summary>
        public double D;
        /// <summary>
        /// 时
        /// </summary>
        public double H;
        /// <summary>
        /// 分
        /// </summary>
        public double Min;
        /// <summary>
        /// 秒
        /// </summary>
        public double s;
        /// <summary>
        /// 毫秒
        /// </summary>
        public double ds;

        /// <summary>
        /// CM时对应的秒计数 （从公元前4708-1-1 12：00到pjd所对应的秒数），精确到毫秒
        /// </summary>
        /// <returns></returns>
        public long GetSeconds()
        {
            return TimeTrans.CMTime2JDTime(this).GetSeconds();
        }

        public override string ToString()
        {
            // There is no zero padding, and the doubles follow the current culture, so minute 5
            // appears as "5" rather than "05".
            return Y.ToString() + '/' + M.ToString() + '/' + D.ToString() + "  " + H.ToString() + ':' + Min.ToString() + ':' + s.ToString();
        }

        /// <summary>
        /// Subtracts the day number of 1 January of the same year and adds one, so 1 January gives
        /// 1.
        /// </summary>
        public int GetDOY()
        {
            JDtime timejd = TimeTrans.CMTime2JDTime(this);
            UTCtime jantime = new UTCtime { Y = this.Y, M = 1, D = 1, H = 0, Min = 0, s = 0, ds = 0 };
            JDtime jant = TimeTrans.CMTime2JDTime(jantime);
            int n = timejd.N - jant.N + 1;
            return n;
        }

        public string GetRinexString()
        {
            // Two-digit year: 1998 gives 98, and 2005 gives 105 and then 5.
            int iYear = (int)Y - 1900;
            if (iYear >= 100)
                iYear = iYear - 100;

            // "{0,-02:00}" writes the year left-aligned, two wide and zero-padded, so 5 becomes
            // "05". The seconds take 11 characters with 7 decimals.
            return String.Format(" {0,-02:00} {1,02:d} {2,2:d} {3,2:d} {4,2:d}{5,11:f7}",
                              iYear,
                              (int)M,
                              (int)D,
                              (int)H,
                              (int)Min,
                              s);
        }

        public string GetRinexHeadString()
        {
            // Six-character integer fields for the date and hour parts, then seconds in 13
            // characters with 7 decimals.
            return String.Format("{0,6:d}{1,6:d}{2,6:d}{3,6:d}{4,6:d}{5,13:f7}",
                                (int)Y,
                                (int)M,
                                (int)D,
                                (int)H,
                                (int)Min,
                                s);
        }

        /// <summary>
        /// Compares all seven doubles for exact equality, including ds. != is written as its exact
        /// negation.
        /// </summary>
        public static bool operator ==(UTCtime par1, UTCtime par2)
        {
            return ((par1.Y == par2.Y) && (par1.M == par2.M) && (par1.D == par2.D)
                && (par1.H == par2.H) && (par1.Min == par2.Min) && (par1.s == par2.s) && (par1.ds == par2.ds));
        }

        public static bool operator !=(UTCtime par1, UTCtime par2)
        {
            return ((par1.Y != par2.Y) || (par1.M != par2.M) || (par1.D != par2.D)
                || (par1.H != par2.H) || (par1.Min != par2.Min) || (par1.s != par2.s) || (par1.ds != par2.ds));
        }
    };  

}
