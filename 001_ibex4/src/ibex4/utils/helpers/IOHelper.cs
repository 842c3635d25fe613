/*
 * Static path helpers join paths with a forward slash, treat URL-like strings as rooted, and
 * lazily build one shared list of candidate directories, taken from assembly folders and then the
 * current and system directories.
 */
using System;
using System.IO;
using ibex4.formattingobjects;
using ibex4.logging;

namespace ibex4.utils.helpers {

	internal class IOHelper {

		private static ExtendedList<object> _possibleLocations;
		
		private IOHelper(){
		}


		public static string currentDir(){
			String curr = Directory.GetCurrentDirectory();
			// Only "/" is tested, so a Windows directory gets a forward slash appended, e.g.
			// "C:\work" becomes "C:\work/"; makeRooted then appends the file name after it.
			if(!curr.EndsWith("/")){
				curr += "/";
			}
			return curr;
		}

		public static string makeRooted(string file){
			// Rooted paths and URL-like strings come back unchanged; "a.txt" becomes the current
			// directory followed by "a.txt".
			if(isPathRooted(file)) return file;
			String curr = currentDir();
			if(!curr.EndsWith("/") && !curr.EndsWith("\\")){
				curr += "/";
			}
			curr += file;
			return curr;
		}
		
		/// <summary>
		/// assume its /folder1/folder2/folder3/blah.txt
		/// will return /folder1/folder2/folder3/
		/// </summary>
		public static string stripFileNameLeavingPath(string path) {
			if(path == null) return null;
			// Keeps everything up to and including the last / or \: "/a/b/c.txt" gives max 4 and
			// "/a/b/"; with no separator max is -1 and the result is empty.
			int ff = path.LastIndexOf("/");
			int bb = path.LastIndexOf("\\");
			int max = Math.Max(ff, bb);
			path = path.Substring(0, max + 1);
			return path;
		}

		public static string currentDrive(){
			string dir = currentDir();
			if(dir != null && dir.Length > 1){
				// The first two characters, e.g. "C:" from "C:\work/".
				return dir.Substring(0, 2);
			}
			return "";
		}
		
		public static bool isPathRooted(string path){
			if(path == null || path.Length < 1) return false;
			bool rooted = Path.IsPathRooted(path);
			if(rooted) return rooted;
			// any other ways that we consider a path
			// to be rooted?
			if(path.StartsWith("file://") || path.StartsWith("http")) return true;
			return rooted;
		}
		
		public static void deleteFile(String name){
			File.Delete(name);
		}

		public static bool FileExists(string name){
			return File.Exists(name);
		}
		
		static byte[] _lock = new byte[0];
		/// <summary>
		/// the directories in which files may be found, built once
		/// </summary>
		public static ExtendedList<object> fileLocations() {
			// The lock lets the list be built once even with concurrent callers; every later call
			// returns that same list object.
			lock(_lock){
				if(_possibleLocations == null){
					// add known Assembly locations

					_possibleLocations = new ExtendedList<object>();
					System.Reflection.Assembly asm = null;
					string str = null;

					// the assemblies locations
					try{
						// Each source has its own try with an empty catch, so a failing lookup
						// only leaves that directory out; list order follows the order of these
						// blocks.
						asm = System.Reflection.Assembly.GetAssembly(typeof(IOHelper));
						if(asm != null){
							str = asm.Location;
							if(str != null){
								FileInfo fif = new FileInfo(str);
								String dir = fif.DirectoryName;
								_possibleLocations.push_back(dir);
							}
						}
					}
					catch{}
					
					// codebase
					try{
						String dir =Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
						String test = "file:\\";
						// Removes a leading "file:\" left when the CodeBase URI passes through
						// GetDirectoryName.
						if(dir.StartsWith(test)) { dir = dir.Substring(test.Length); }
						_possibleLocations.push_back(dir);
						Logger.getLogger().info("codebase path is " + dir);
					}
					catch{}

					// the calling assembly
					try{
						asm = System.Reflection.Assembly.GetCallingAssembly();
						if(asm != null){
							str = asm.Location;
							if(str != null){
								FileInfo fif = new FileInfo(str);
								String dir = fif.DirectoryName;
								// Calling, entry and executing assemblies may share a folder, so
								// Contains keeps a directory from appearing twice.
								if(!_possibleLocations.Contains(dir)){
									_possibleLocations.push_back(dir);
								}
							}
						}
					}
					catch{}
					// the entry assembly
					try{
						asm = System.Reflection.Assembly.GetEntryAssembly();
						if(asm != null){
							str = asm.Location;
							if(str != null){
								FileInfo fif = new FileInfo(str);
								String dir = fif.DirectoryName;
								if(!_possibleLocations.Contains(dir)){
									_possibleLocations.push_back(dir);
								}
							}
						}
					}
					catch{}
					// the executing assembly, might be the same as calling assembly
					try{
						asm = System.Reflection.Assembly.GetExecutingAssembly();
						if(asm != null){
							str = asm.Location;
							if(str != null){
								FileInfo fif = new FileInfo(str);
								String dir = fif.DirectoryName;
								if(!_possibleLocations.Contains(dir)){
									_possibleLocations.push_back(dir);
								}
							}
						}
					}
					catch{}



					// other trial and error locations
					try{
						// Added as returned, without the trailing slash currentDir appends.
						str = Environment.CurrentDirectory;
						if(str != null){
							String dirr = str;
							if(!_possibleLocations.Contains(dirr)){
								_possibleLocations.push_back(dirr);
							}
						}
					}
					catch{}

					try{
						str = Environment.SystemDirectory;
						if(str != null){
							String dirr = str;
							if(!_possibleLocations.Contains(dirr)){
								_possibleLocations.push_back(dirr);
							}
						}
					}
					catch{}

				}
			}
			return _possibleLocations;
		}

	}
}
