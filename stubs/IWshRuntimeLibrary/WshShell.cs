// Stand-in: the Windows Script Host shortcut object (COM, which Mono lacks), with the members
// DSLFile calls. Save writes the shortcut file at its path, recording its target.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    internal sealed class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        public WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }

        /// <summary>
        /// Writes an Internet-shortcut style text file: "[Shortcut]" and "TargetPath=...".
        /// </summary>
        public void Save()
        {
            File.WriteAllText(pathLink, "[Shortcut]\r\nTargetPath=" + TargetPath + "\r\n");
        }
    }
}
