/*
 * Each step is a Start method paired with flags. The Start method resets its Finish and Success
 * flags and sends requests whose callbacks set them later, so a caller starts a step and then
 * polls its flags each frame. Lists are text made of path,md5,size,priority lines, and the
 * server's list is compared by md5 with the copy under persistentDataPath. Files download one at a
 * time, each written and recorded in the local list before the next begins. StartCompareFileList
 * needs a successful StartGetFileList before it, and StartCheckScriptList needs a successful
 * StartGetScriptList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using SLua;

namespace WelreNor
{
    /// <summary>
    /// Fetches the resource version, the file list and the script list from the server config's
    /// "res_url", compares the lists with the local ones kept under persistentDataPath, and downloads
    /// what differs. Every request goes through HttpRequest, so each callback runs on the frame loop.
    /// </summary>
    [DoNotToLua]
    public class ResDownloadMgr
    {
        private const string FileListName = "filelist.txt";

        private const string ScriptListName = "scriptlist.txt";

        /// <summary>
        /// One line of a list: path,md5,size,priority; the size is in bytes.
        /// </summary>
        private class ResFileInfo
        {
            public string Path;
            public string Md5;
            public int Size;
            public int Priority;
        }

        /// <summary>
        /// A file list, the server's or the local one, a line a file.
        /// </summary>
        private class ResFileList
        {
            public Dictionary<string, ResFileInfo> Files = new Dictionary<string, ResFileInfo>();

            /// <summary>
            /// Null when a line is not path,md5,size,priority.
            /// </summary>
            public static ResFileList Parse(string text)
            {
                ResFileList list = new ResFileList();
                // Trim also drops the '\r' of CRLF lines. Empty text gives an empty list, not
                // null.
                foreach (string line in text.Split('\n'))
                {
                    if (line.Trim() == string.Empty)
                    {
                        continue;
                    }
                    string[] parts = line.Trim().Split(',');
                    int size;
                    int priority;
                    // One bad line rejects the whole list. For example, "a.bundle,abc,12" has
                    // three parts and gives null, and so does a path containing a comma.
                    if (parts.Length != 4 || !int.TryParse(parts[2], out size) || !int.TryParse(parts[3], out priority))
                    {
                        return null;
                    }
                    // When a path appears twice, the later line wins.
                    list.Files[parts[0]] = new ResFileInfo { Path = parts[0], Md5 = parts[1], Size = size, Priority = priority };
                }
                return list;
            }

            public static ResFileList LoadLocal(string name)
            {
                string path = System.IO.Path.Combine(Application.persistentDataPath, name);
                // A missing file and a malformed one both give an empty list, so every server file
                // then counts as changed.
                return (File.Exists(path) ? Parse(File.ReadAllText(path)) : null) ?? new ResFileList();
            }

            public void SaveLocal(string name)
            {
                StringBuilder text = new StringBuilder();
                foreach (ResFileInfo file in Files.Values)
                {
                    text.AppendFormat("{0},{1},{2},{3}\n", file.Path, file.Md5, file.Size, file.Priority);
                }
                Directory.CreateDirectory(Application.persistentDataPath);
                // The whole list is rewritten on each save.
                File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, name), text.ToString());
            }

            /// <summary>
            /// The files that the local list lacks or has with another md5.
            /// </summary>
            public List<ResFileInfo> Diff(ResFileList local)
            {
                List<ResFileInfo> changed = new List<ResFileInfo>();
                foreach (ResFileInfo file in Files.Values)
                {
                    ResFileInfo localFile;
                    // Only path and md5 are compared: a size or priority change alone is not a
                    // difference. Files found only in the local list are not reported.
                    if (!local.Files.TryGetValue(file.Path, out localFile) || localFile.Md5 != file.Md5)
                    {
                        changed.Add(file);
                    }
                }
                return changed;
            }
        }

        private ResFileList mServerFileList = null;

        private ResFileList mServerScriptList = null;

        private List<ResFileInfo> mNeedDownload = new List<ResFileInfo>();

        public bool IsGetVersionFinish { get; private set; }
        public bool IsGetVersionSuccess { get; private set; }
        /// <summary>
        /// NewVersion becomes 0 when the text does not parse, because TryParse sets its out value
        /// to 0.
        /// </summary>
        public int NewVersion { get; private set; }

        public bool IsGetFileListFinish { get; private set; }
        public bool IsGetFileListSuccess { get; private set; }
        public bool IsCompareFileListFinish { get; private set; }

        public bool IsDownloadFinish { get; private set; }
        public bool IsDownloadSuccess { get; private set; }
        public int DownloadedLen { get; private set; }
        public int DownloadTotalLen { get; private set; }

        public bool IsGetScriptListFinish { get; private set; }
        public bool IsGetScriptListSuccess { get; private set; }

        private static string ResUrl(string name)
        {
            // res_url is joined with no separator, so it must end with one. It is empty when the
            // server config lacks the key.
            return GameConfig.GetServerConfig("res_url") + name;
        }

        public void StartGetVersion()
        {
            IsGetVersionFinish = IsGetVersionSuccess = false;
            HttpRequest.CreateGetRequest(ResUrl("version.txt"), (data) =>
            {
                int version;
                // Trim removes a trailing newline, so "12\n" gives 12.
                IsGetVersionSuccess = int.TryParse(Encoding.UTF8.GetString(data).Trim(), out version);
                NewVersion = version;
                IsGetVersionFinish = true;
            }, (err) =>
            {
                // On failure, Success stays false and NewVersion is left as it was.
                IsGetVersionFinish = true;
            });
        }

        public void StartGetFileList()
        {
            IsGetFileListFinish = IsGetFileListSuccess = false;
            GetList(FileListName, (list) =>
            {
                mServerFileList = list;
                // A failed request and an unparsable list both end with Success false and the list
                // null.
                IsGetFileListSuccess = list != null;
                IsGetFileListFinish = true;
            });
        }

        public void StartCompareFileList()
        {
            // mServerFileList is null until a list parses, so this call needs a successful
            // StartGetFileList first.
            mNeedDownload = mServerFileList.Diff(ResFileList.LoadLocal(FileListName));
            IsCompareFileListFinish = true;
        }

        /// <summary>
        /// Bytes still to download: every file when priority is 0, else those of that priority or
        /// lower.
        /// </summary>
        public int GetDownloadLenByPriority(int priority)
        {
            int len = 0;
            foreach (ResFileInfo file in mNeedDownload)
            {
                // For example, needed files of priority 1, 2 and 3 with sizes 100, 200 and 300
                // give 300 for priority 2 and 600 for priority 0.
                if (priority == 0 || file.Priority <= priority)
                {
                    len += file.Size;
                }
            }
            return len;
        }

        /// <summary>
        /// Downloads the files that GetDownloadLenByPriority(priority) counts; each one downloaded
        /// leaves the count.
        /// </summary>
        public void StartDownload(int priority)
        {
            // This is the same filter as GetDownloadLenByPriority, so DownloadTotalLen equals the
            // sum of the queued sizes.
            List<ResFileInfo> files = mNeedDownload.FindAll((file) => priority == 0 || file.Priority <= priority);
            IsDownloadFinish = IsDownloadSuccess = false;
            DownloadedLen = 0;
            DownloadTotalLen = GetDownloadLenByPriority(priority);
            // Passing FileListName records each downloaded file in the local file list, so a later
            // compare no longer reports it.
            Download(new Queue<ResFileInfo>(files), FileListName, (file) =>
            {
                DownloadedLen += file.Size;
                // The queue is built from files, a separate list, so removing from mNeedDownload
                // here does not disturb the queue.
                mNeedDownload.Remove(file);
            }, (success) =>
            {
                // After a partial download, the files already done are gone from mNeedDownload and
                // recorded locally, so another StartDownload fetches only the rest.
                IsDownloadSuccess = success;
                IsDownloadFinish = true;
            });
        }

        public void StartGetScriptList()
        {
            IsGetScriptListFinish = IsGetScriptListSuccess = false;
            GetList(ScriptListName, (list) =>
            {
                mServerScriptList = list;
                IsGetScriptListSuccess = list != null;
                IsGetScriptListFinish = true;
            });
        }

        /// <summary>
        /// Downloads the changed scripts in the background.
        /// </summary>
        public void StartCheckScriptList()
        {
            // This needs a successful StartGetScriptList first. Unlike the other steps, it sets no
            // flags; its only outcome is the log line.
            List<ResFileInfo> changed = mServerScriptList.Diff(ResFileList.LoadLocal(ScriptListName));
            Debug.Log("CheckScriptList: " + changed.Count + " scripts to download");
            Download(new Queue<ResFileInfo>(changed), ScriptListName, (file) => { }, (success) =>
            {
                Debug.Log("CheckScriptList " + (success ? "finished" : "failed"));
            });
        }

        private void GetList(string name, Action<ResFileList> onDone)
        {
            HttpRequest.CreateGetRequest(ResUrl(name), (data) =>
            {
                onDone(ResFileList.Parse(Encoding.UTF8.GetString(data)));
            }, (err) =>
            {
                onDone(null);
            });
        }

        /// <summary>
        /// Downloads the queued files one after another under persistentDataPath, recording each
        /// in the local list listName; stops at the first that fails.
        /// </summary>
        private void Download(Queue<ResFileInfo> queue, string listName, Action<ResFileInfo> onFile, Action<bool> onDone)
        {
            // An empty queue reports success at once. This is also where the chain of downloads
            // ends.
            if (queue.Count == 0)
            {
                onDone(true);
                return;
            }
            ResFileInfo file = queue.Dequeue();
            HttpRequest.CreateGetRequest(ResUrl(file.Path), (data) =>
            {
                string path = Path.Combine(Application.persistentDataPath, file.Path);
                // file.Path may contain folders, and those folders are created under
                // persistentDataPath before writing.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, data);
                // The local list is reloaded and saved after every file, so the list on disk
                // matches the files written even if the chain stops later.
                ResFileList local = ResFileList.LoadLocal(listName);
                local.Files[file.Path] = file;
                local.SaveLocal(listName);
                onFile(file);
                // The next request starts only from this callback, so downloads run strictly one
                // after another.
                Download(queue, listName, onFile, onDone);
            }, (err) =>
            {
                // The failing file is neither recorded nor passed to onFile, and the files still
                // queued are dropped.
                onDone(false);
            });
        }
    }
}
