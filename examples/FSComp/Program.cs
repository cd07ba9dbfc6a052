/*
 * Builds a disc image the way a host would. Main makes the descriptor's folder the current
 * directory and reads the descriptor to create the output folders and a clip list. It fills an
 * FSParameter and runs DB_Allocation, then CreateImage, each through Run, which polls GetProgress.
 * Termination is called whatever the outcome, then every output and intermediate file is listed.
 * The exit code is 2 for bad usage, 1 for a failed step and 0 for success.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml;
using FSComp;
using MuxBase;
using MuxCommon;

namespace FSCompExample
{
	/// <summary>
	/// Does a host application's part: builds the disc image that a descriptor XML describes.
	/// Paths in the descriptor are taken relative to its folder; the database description files
	/// are db/IndexTable.xml, db/MovieObject.xml, db/MoviePlayList.xml and db/CLIPDescriptor.xml there.
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.WriteLine("usage: FSCompExample <descriptor.xml>");
				return 2;
			}
			string descriptor = Path.GetFullPath(args[0]);
			// The relative "./db/..." and "./out" paths below resolve against this folder, so this
			// step must come before the parameters are used.
			Environment.CurrentDirectory = Path.GetDirectoryName(descriptor);

			// The host prepares the folders and the clip list the descriptor implies.
			XmlDocument doc = new XmlDocument();
			doc.Load(descriptor);
			List<string> outputs = new List<string>();
			// Matches only leaf elements under FS_OutputFilename. The intermediate folder is
			// created as is; any other leaf is an output file, and only its parent folder is
			// created.
			foreach (XmlNode node in doc.SelectNodes("//FS_OutputFilename/*[not(*)]"))
			{
				if (node.Name == "FS_Intermediatefile_dir")
					Directory.CreateDirectory(node.InnerText.Trim());
				else
				{
					outputs.Add(node.InnerText.Trim());
					Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(node.InnerText.Trim())));
				}
			}
			List<DbInformation_SeenFromClip> clips = new List<DbInformation_SeenFromClip>();
			foreach (XmlNode entry in doc.SelectNodes("//File_entry[TS_Intermediatefile_dir]"))
			{
				DbInformation_SeenFromClip clip = new DbInformation_SeenFromClip();
				// Only the bare name is kept, e.g. "00001.m2ts" gives "00001".
				clip.ClipFileName = Path.GetFileNameWithoutExtension(entry["Filename"].InnerText.Trim());
				clip.MyClipType = MVC_Type.BASE;
				clip.Intermediatefile_dir = entry["TS_Intermediatefile_dir"].InnerText.Trim();
				clips.Add(clip);
			}

			FSParameter param = new FSParameter();
			param.FsXmlPath = descriptor;
			param.Type = MuxDriveType.OPTICAL_DRIVE;
			param.clip = clips.ToArray();
			param.Execute_Allocate = true;
			param.DBParam.IndexTableFile = "./db/IndexTable.xml";
			param.DBParam.MovieObjectFile = "./db/MovieObject.xml";
			param.DBParam.MoviePlayListFile = "./db/MoviePlayList.xml";
			param.DBParam.CLIPDescriptorFile = "./db/CLIPDescriptor.xml";
			param.DBParam.DB_output_dir = "./out";

			CFSComp fs = new CFSComp(
				(code, msg) => Console.WriteLine("error callback: {0}: {1}", code, msg),
				(code, msg) => { Console.WriteLine("warning callback: {0}: {1}", code, msg); return 0; });
			Console.WriteLine("FSComp {0}", fs.GetMinorVersion());
			// Because && short-circuits, a step's call such as fs.DB_Allocation() is never made
			// once an earlier step has failed.
			bool ok = fs.Initialize() && fs.SetParameter(param);
			ok = ok && Run("DB_Allocation", fs, fs.DB_Allocation());
			ok = ok && Run("CreateImage", fs, fs.CreateImage());
			// Termination is reached even after a failure, with 10000 as its argument.
			fs.Termination(10000);

			Console.WriteLine("files written:");
			List<string> written = new List<string>(outputs);
			foreach (XmlNode node in doc.SelectNodes("//FS_Intermediatefile_dir"))
				written.AddRange(Directory.GetFiles(node.InnerText.Trim()));
			foreach (string file in written)
			{
				// Skips empty names and files that were never written.
				if (file.Length > 0 && File.Exists(file))
					Console.WriteLine("  {0} ({1} bytes)", Path.GetFullPath(file), new FileInfo(file).Length);
			}
			return ok ? 0 : 1;
		}

		/// <summary>
		/// Polls one started job until it ends and prints its progress lines and final status.
		/// </summary>
		private static bool Run(string job, CFSComp fs, bool started)
		{
			if (!started)
			{
				Console.WriteLine("{0}: not started", job);
				return false;
			}
			string last = null;
			for (; ; )
			{
				StatusInfo info;
				ProgressRetCode ret = fs.GetProgress(out info);
				string line = string.Format("{0}: {1} {2}% {3}", job, info.Message, info.Percent, info.FilePath);
				// A progress line prints only while the job executes and only when it differs from
				// the previous poll's, so an unchanged state prints once.
				if (line != last && ret == ProgressRetCode.PROGRESS_RET_EXECUTING)
					Console.WriteLine(line);
				last = line;
				if (ret != ProgressRetCode.PROGRESS_RET_EXECUTING)
				{
					// Any return other than EXECUTING or COMPLETE is reported as ERROR.
					Console.WriteLine("{0}: {1}", job, (ret == ProgressRetCode.PROGRESS_RET_COMPLETE) ? "COMPLETE" : "ERROR");
					if (fs.GetLastError() != null)
						Console.WriteLine("{0}: GetLastError: {1}", job, fs.GetLastError());
					return ret == ProgressRetCode.PROGRESS_RET_COMPLETE;
				}
				Thread.Sleep(50);
			}
		}
	}
}
