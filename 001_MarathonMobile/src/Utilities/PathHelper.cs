/*
 * Builds candidate Program Files paths for the root file system and for each storage card.
 * ProgramFiles asks the shell for the Program Files folder through coredll's
 * SHGetSpecialFolderPath, strips leading backslashes, and joins the result with each directory
 * from StorageCards plus the root. StorageCards treats root directories that are both System and
 * Hidden as cards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Marathon.Mobile.Utilities;
using Marathon.Mobile.Services.AnnouncementServices.Instructions;

namespace Marathon.Mobile.Utilities{ 
public class PathHelper
{
    [DllImport("coredll.dll", EntryPoint = "SHGetSpecialFolderPath")]
    static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, nFolder nFolder, Boolean fCreate);

    /// <summary>
    /// For example, a shell result of "\Program Files" and a card at "\Storage Card" give "\Storage
    /// Card\Program Files" and then "\Program Files". Cards come first because the root is added
    /// last.
    /// </summary>
    public static List<string> ProgramFiles()
    {
        // The buffer has a capacity of 256 characters for the shell to fill.
        StringBuilder lpszPath = new StringBuilder(256);
        SHGetSpecialFolderPath(IntPtr.Zero, lpszPath, nFolder.CSIDL_PROGRAM_FILES, false);

        //Remove leading slash - it fails on devices with 
        //non-default program files path
        string totalPath = lpszPath.ToString().TrimStart(new char[] { '\\' });
        List<string> directories = StorageCards();
        directories.Add("\\");
        List<string> programFiles = new List<string>();
        foreach (string directory in directories)
        {
            programFiles.Add(System.IO.Path.Combine(directory, totalPath));
        }
        return programFiles;
    }

    public static List<string> StorageCards()
    {
        //Building a list of available directories
        List<string> availableDirectories = new List<string>();
        DirectoryInfo rootDirectory = new DirectoryInfo("\\");

        //Looking for a System/Hidden Folder
        foreach (DirectoryInfo dirInfo in rootDirectory.GetDirectories())
        {
            // Both attributes are required, so a folder with only one of them is not listed.
            if (((dirInfo.Attributes & FileAttributes.System) == FileAttributes.System) &&
            ((dirInfo.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden))
            {
                availableDirectories.Add(dirInfo.FullName);
            }
        }
        return availableDirectories;
    }
    /// <summary>
    /// A null first part returns the second part. Otherwise a backslash is inserted only when one
    /// is missing, so "a" + "b" and "a\" + "b" both give "a\b".
    /// </summary>
    static string Combine(string str1, string str2)
    {
        //handle simple cases that will not go hugely wrong down the line
        if (str1 == null)
        {
            return str2;
        }
        if (str1.EndsWith("\\"))
        {
            return str1 + str2;
        }
        else
        {
            return str1 + "\\" + str2;
        }
    }

 }

}
