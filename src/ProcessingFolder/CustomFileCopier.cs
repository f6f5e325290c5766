using System.IO;

namespace BradeRo.ProcessingFolder
{ 
   public delegate void ProgressChangeDelegate(double bytes);
   public delegate void Completedelegate(double bytes);

   /// <summary>
   /// The whole copy runs inside the constructor. isDone is true only if the full tree copied
   /// without an exception. A failure part-way leaves the files already copied in place.
   /// </summary>
   internal class CustomFileCopier
    {
        public event ProgressChangeDelegate OnProgressChanged;
        public event Completedelegate OnComplete;

        /// <summary>
        /// Both callbacks are required. A null one throws on the first file, and the catch below
        /// turns that into isDone = false.
        /// </summary>
        public CustomFileCopier(string Source, string Dest, ProgressChangeDelegate OnProgressChanged, Completedelegate OnComplete, out bool isDone)
        {
            isDone = false;
            this.OnProgressChanged = OnProgressChanged;
            this.OnComplete = OnComplete;
            try
            {
                DirectoryCopy(Source, Dest);
                isDone = true;
            }
            catch { }
        }


        /// <summary>
        /// Copies a directory's files before recursing into its subdirectories. Existing
        /// destination files are overwritten.
        /// </summary>
        internal void DirectoryCopy(string sourceDirName, string destDirName)
        {
            DirectoryInfo dir = new DirectoryInfo(sourceDirName);
            DirectoryInfo[] dirs = dir.GetDirectories();

            // If the destination directory does not exist, create it.
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get filePath in source, copy them to target.
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                string temppath = Path.Combine(destDirName, file.Name);
                Copy(Path.Combine(file.DirectoryName, file.Name), temppath);
            }

            foreach (DirectoryInfo subdir in dirs)
            {
                string temppath = Path.Combine(destDirName, subdir.Name);
                DirectoryCopy(subdir.FullName, temppath);
            }
        }

        void Copy(string SourceFilePath, string DestFilePath)
        {
            // Progress is reported per chunk with that chunk's byte count. For example, a 2.5 MB
            // file reports 1 MB, 1 MB, then 0.5 MB.
            byte[] buffer = new byte[1024 * 1024]; // 1MB buffer 
            long filelength = 0;
            using (FileStream SourceStream = new FileStream(SourceFilePath, FileMode.Open, FileAccess.Read))
            {
                filelength = SourceStream.Length;
                using (FileStream DestinationStream = new FileStream(DestFilePath, FileMode.Create, FileAccess.Write))
                {
                    int bytesRead = 0;
                    while ((bytesRead = SourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        DestinationStream.Write(buffer, 0, bytesRead);
                        OnProgressChanged(bytesRead);
                    }
                }
            }
            // Fires once per file, after both streams close, with the source length. An empty file
            // reports no progress and then OnComplete(0).
            OnComplete(filelength);
        }
    }
}
