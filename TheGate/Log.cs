/*
 * Writes text to a dated log file under Unity's temporary cache path, opening the file on first
 * use and rolling to a new numbered file once the current one grows past a size limit. Every write
 * goes through BeginWrite first, which shares one static writer and file counter among all
 * callers. Exceptions go to the Unity console instead of the file.
 */
using System;
using System.IO;
using System.Diagnostics;
using UnityEngine;
namespace TheGate
{
    public class Log
    {
        private const bool writeToConsole = false;
        private static StreamWriter logWrite = null;
        private static uint logNum = 0;
        public static string path = "Log/VerificationServer";
        public static int logSize = 1024; // log file size (KB)

        public static void BeginWrite()
        {
            // With logSize at 1024 the limit is 1024 * 1024 = 1,048,576 bytes; once the file is
            // past that, the next write closes it and starts a new one.
            if (logWrite == null || logWrite.BaseStream.Length > logSize * logSize)
            {
                //日志写文件流有数据则关闭流
                if (logWrite != null)
                    logWrite.Close();
                //读取当前时间
                string filePathTime = System.DateTime.Now.ToString("_yyyy-MM-dd_");

                string Path = string.Empty;//日志存储位置路径
                Path = UnityEngine.Application.temporaryCachePath + "/VerificationServer" + filePathTime;
                //查找相同命名的Log日志是否存在，存在则有返回true
                while (File.Exists(Path + logNum + ".log"))
                {
                    logNum++;
                }

                logWrite = new StreamWriter(Path + logNum + ".log");
                // Flushes on every write so lines reach disk without an explicit close.
                logWrite.AutoFlush = true;

            }
        }

        public static void writeLogFile(string log)
        {
            BeginWrite();
            logWrite.Write(log);
        }
        public static void writeLnLogFile(string log)
        {
            BeginWrite();
            logWrite.WriteLine(log);
        }
        public static void Write(string log)
        {
            writeLogFile(log);
        }
        public static void Write(string log, ConsoleColor color)
        {
            writeLogFile(log);
        }
        public static void WriteLine(string log)
        {
            writeLnLogFile(log);
        }
        public static void WriteLine(string log, ConsoleColor color)
        {
            writeLnLogFile(log);
        }


        public static void LogException(Exception ex)
        {
            UnityEngine.Debug.LogException(ex);        
        }
    }
}
