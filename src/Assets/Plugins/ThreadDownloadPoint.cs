/*
 * Downloads one file over HTTP with resume support. It reads the remote length, takes the local
 * file's size as the resume point, requests the rest with a Range header, and writes each chunk at
 * its file offset while updating the public progress fields. Any failure records the error in
 * UpdateStatu and UpdateInfo, waits three seconds, and restarts the whole download recursively,
 * with one _tryTimes counter shared by both methods. updateCallback runs once the remaining bytes
 * are written or when nothing is left to fetch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using UnityEngine;
using com.game.manager;

namespace Assets.Plugins
{
    public class ThreadDownloadPoint
    {
        public int UpdateStatu = 0;//用于标识下载情况 0，表示没有开始下载，1，表示下载中，2，下载失败，3，下载成功
        public int DownLoad = 1;
        public int DownLoadError = 2;

        public string UpdateInfo;

        public string updatePatchUrl;
        public string localPatchUrl;

        public long totalSize = 0;
        public long downloadSize = 0;

        public bool needAbort = false;

        public Thread downloadThread;

        public Action updateCallback;

        /// <summary>
        /// This counts failures for the object's whole life and is never reset. Failures 1 through
        /// 99 each trigger a retry and the 100th stops, so there are at most 100 attempts in total.
        /// </summary>
        private int _tryTimes = 0;
        public void DownloadFileBreakPoint()
        {
            try
            {
                Uri _url = new Uri(updatePatchUrl);
                //获取文件大小
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
                request.AllowAutoRedirect = true;
                // This first request is a full GET that is closed straight away; only its
                // Content-Length is used.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                long totalLength = response.ContentLength;
                response.Close();
                request.Abort();
                long remoteLength = totalLength;
                totalSize = remoteLength;

                long localLength = 0;
                //存储当前线程的时候，保留开始指针，避免一次性的写入和读取
                if (File.Exists(localPatchUrl))
                {
                    using (FileStream fs = new FileStream(localPatchUrl, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                    {
                        // Example: a 500,000-byte remote file with 200,000 bytes already on disk
                        // resumes at offset 200,000 and asks for the remaining 300,000.
                        remoteLength = totalLength - fs.Length;
                        localLength = fs.Length;
                        downloadSize = localLength;
                    }
                }
                bool finished = true;
                HttpWebRequest rangeRequest = (HttpWebRequest)WebRequest.Create(_url);
                rangeRequest.AllowAutoRedirect = true;
                // When the local file already holds every byte, remoteLength is zero or less. No
                // data is requested and finished stays true, so the callback still runs.
                if (remoteLength > 0)
                {
                    // The read below is bounded by remoteLength, so no more than the missing bytes
                    // are written.
                    rangeRequest.AddRange((int)localLength, (int)(localLength + remoteLength));
                    HttpWebResponse rangeResponse = (HttpWebResponse)rangeRequest.GetResponse();
                    //获取下载的内容；读取失败时它已重试，成功的重试自己回调，这里不再回调
                    finished = ReadBytesFromResponse(updatePatchUrl, rangeResponse, localLength, remoteLength, totalLength, localPatchUrl, null);
                    rangeResponse.Close();
                }
                rangeRequest.Abort();



                if (finished && updateCallback != null)
                {
                   
                    updateCallback();

                }
            }
            catch (Exception ex)
            {
                Debug.LogError("DownloadFileBreakPoint Error：" + ex.Message);
                UpdateStatu = DownLoadError;
                UpdateInfo = ex.Message;
                if (needAbort)
                {
                    downloadThread.Abort();
                }
                // Each retry calls DownloadFileBreakPoint from inside this catch, so retries nest
                // on the same thread's stack rather than looping.
                Thread.Sleep(3000);
                this._tryTimes++;
                if (this._tryTimes < 100)
                {
                    DownloadFileBreakPoint();  	
                }
            }
        }


        /// <summary>
        /// 从HttpWebResponse中读取数据：读完返回true；失败时在这里重试并返回false
        /// </summary>
        private bool ReadBytesFromResponse(string requestURL, WebResponse response, long allFilePointer, long length, long totalSize, string fileName, UpdateView view)
        {
            try
            {
                // The buffer is capped at 65,536 bytes and floored at one byte, so the array is
                // never empty.
                int bufferSize = (int)Math.Max(1, Math.Min(length, 65536L));
                byte[] buffer = new byte[bufferSize];

                long readBytesLength = 0;
                using (Stream stream = response.GetResponseStream())
                {
                    int currentReadCount = 0;
                    do
                    {
                        long remaining = length - readBytesLength;
                        // Example: a length of 150,000 reads up to 65,536, 65,536 and then 18,928
                        // bytes. Once remaining reaches zero, no read is made, the count is 0 and
                        // the loop ends.
                        currentReadCount = remaining > 0 ? stream.Read(buffer, 0, (int)Math.Min(bufferSize, remaining)) : 0;
                        if (currentReadCount > 0)
                        {
                            byte[] byteArray = new byte[currentReadCount];
                            Buffer.BlockCopy(buffer, 0, byteArray, 0, byteArray.Length);

                            // The file is reopened for every chunk and positioned at
                            // allFilePointer, so each write lands at its own offset.
                            using (FileStream fsWrite = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write, FileShare.Write))
                            {
                                fsWrite.Position = allFilePointer;
                                fsWrite.Write(byteArray, 0, byteArray.Length);
                                fsWrite.Close();
                            }

                           
                            // downloadSize counts the bytes on disk, including the resumed part,
                            // so together with totalSize it gives overall progress.
                            downloadSize = allFilePointer + byteArray.Length;

                            readBytesLength = readBytesLength + currentReadCount;
                            allFilePointer = allFilePointer + currentReadCount;
                            if (needAbort)
                            {
                                downloadThread.Abort();
                            }
                        }
                        // The first pass after a failed attempt switches the status back to
                        // downloading and sets a localized message.
                        if (UpdateStatu == DownLoadError)//说明下载有了变换
                        {
                            UpdateStatu = DownLoad;//开始下载
                            UpdateInfo = LanguageManager.GetWord("UpdateView.IsDownloading");
                        }

                    } while (currentReadCount != 0);
                }
                // A stream that ends early reaches the catch below through this exception, so a
                // short read is retried like any other failure.
                if (readBytesLength < length)//连接提前结束，没有读完
                {
                    throw new IOException("下载中断");
                }
                return true;
            }
            catch (Exception ex)//当前异常，说明下载出现了问题，重启线程下载
            {
                Debug.LogError("ReadBytesFromResponse Error：" + ex.Message);
                UpdateStatu = DownLoadError;
                UpdateInfo = ex.Message;
                if (needAbort)
                {
                    downloadThread.Abort();
                }
                Thread.Sleep(3000);
                _tryTimes++;
                if (_tryTimes < 100)
                {
                    // The nested retry restarts from the file's new size and calls updateCallback
                    // itself if it completes.
                    DownloadFileBreakPoint();
                }
                return false;
            }


        }
    }
}
