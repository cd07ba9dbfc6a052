/*
 * Drives CFSComp through its database-allocation job (DB_Allocation) and its image job
 * (CreateImage) the way a host would, on a small disc layout generated in a fresh temp folder for
 * each test instance. Start initializes a CFSComp and hands it an FSParameter. A test then starts
 * a job and polls GetProgress through Wait until the job is no longer executing. Results are
 * judged by GetLastError, by the messages the error callback logs and by the files the jobs write.
 * AssertImageMatchesAddressMap parses the address-map and layer-info outputs and checks them
 * against the bytes of the generated sources, and Dispose deletes the whole folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using FSCommon;
using MuxBase;
using MuxCommon;
using Xunit;

namespace FSComp.Tests
{
	/// <summary>
	/// Runs the jobs through CFSComp as a host does, on a descriptor and source files made in a
	/// temp folder: BDMV\index.bdmv, BDMV\STREAM\00001.m2ts and 00002.m2ts, a layer break before
	/// 00002.m2ts.
	/// </summary>
	public class FSCompTests : IDisposable
	{
		/// <summary>
		/// A new GUID per test instance keeps each run's work and output files apart.
		/// </summary>
		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fscomp-" + Guid.NewGuid().ToString("N"));
		/// <summary>
		/// Filled by the error callback set up in Start, one "code message" string per call; tests
		/// search it for the file an error names.
		/// </summary>
		private readonly List<string> m_errors = new List<string>();
		/// <summary>
		/// Maps each file's path inside the image to the bytes written for it, so the address-map
		/// check can look a file up by the name stored in the map.
		/// </summary>
		private readonly Dictionary<string, byte[]> m_sources = new Dictionary<string, byte[]>();

		public FSCompTests()
		{
			foreach (string sub in new[] { "src", "db", "work", "out" })
				Directory.CreateDirectory(Path.Combine(m_dir, sub));
			Source(@"\BDMV\index.bdmv", "index.bdmv", 100);
			Source(@"\BDMV\STREAM\00001.m2ts", "00001.m2ts", 5000);
			Source(@"\BDMV\STREAM\00002.m2ts", "00002.m2ts", 3000);
			// Each database input is only an empty root element named after its file; JobA deletes
			// one of them to make allocation fail.
			foreach (string db in new[] { "IndexTable", "MovieObject", "MoviePlayList", "CLIPDescriptor" })
				File.WriteAllText(Path.Combine(m_dir, "db", db + ".xml"), "<" + db + " />");
			// The descriptor references the FSDescriptor.xsd beside the CFSComp assembly; the
			// error test later rewrites it to reference an altered copy.
			WriteDescriptor(Path.Combine(Path.GetDirectoryName(typeof(CFSComp).Assembly.Location), "FSDescriptor.xsd"));
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		private string Src(string name) { return Path.Combine(m_dir, "src", name); }
		private string Out(string name) { return Path.Combine(m_dir, "out", name); }

		private void Source(string pathInImage, string name, int length)
		{
			byte[] data = new byte[length];
			// Seeding Random with the length makes the content reproducible: re-creating a file
			// with the same length, as the error test does for 00002.m2ts, writes the same bytes
			// again.
			new Random(length).NextBytes(data);
			File.WriteAllBytes(Src(name), data);
			m_sources[pathInImage] = data;
		}

		private void WriteDescriptor(string xsd)
		{
			// Builds a File_entry for a source file; only .m2ts entries get a
			// TS_Intermediatefile_dir pointing into the work folder.
			Func<int, string, string> file = (id, name) => string.Format("<File_entry><File_ID>{0}</File_ID><Filename>{1}</Filename><Sourcepath>{2}</Sourcepath><is_dir>false</is_dir>{3}</File_entry>",
				id, name, Src(name), name.EndsWith(".m2ts") ? "<TS_Intermediatefile_dir>" + m_dir + "/work</TS_Intermediatefile_dir>" : "");
			// File IDs are 0 root, 1 BDMV, 2 index.bdmv, 3 STREAM, 4 00001.m2ts and 5 00002.m2ts.
			// File 2 sits in one sequence unit and files 4 and 5 in a second, and the layer break
			// comes before file 5. The outputs are the image, an MD5 file, the file address map
			// and the layer-info file, with intermediates in work.
			File.WriteAllText(Path.Combine(m_dir, "fs.xml"), "<?xml version=\"1.0\"?>\n" +
				"<FSDescriptor xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:noNamespaceSchemaLocation=\"" + new Uri(xsd).AbsoluteUri + "\">" +
				"<Volume><Volume_ID>TEST</Volume_ID><Volume_Set_ID>0123456789ABCDEF</Volume_Set_ID><Application_ID>*A</Application_ID><Implementation_ID>*I</Implementation_ID>" +
				"<Implementation_Use>U</Implementation_Use><Logical_Volume_ID>LV</Logical_Volume_ID><File_Set_ID>FS</File_Set_ID></Volume><Logical_dir_struct>" +
				"<directory><File_ID>0</File_ID><File_entry><File_ID>1</File_ID><Filename>BDMV</Filename><is_dir>true</is_dir></File_entry></directory>" +
				"<directory><File_ID>1</File_ID>" + file(2, "index.bdmv") + "<File_entry><File_ID>3</File_ID><Filename>STREAM</Filename><is_dir>true</is_dir></File_entry></directory>" +
				"<directory><File_ID>3</File_ID>" + file(4, "00001.m2ts") + file(5, "00002.m2ts") + "</directory></Logical_dir_struct>" +
				"<Physical_dir_struct><Sequence_unit><Sequence_File_ID>2</Sequence_File_ID></Sequence_unit>" +
				"<Sequence_unit><Sequence_File_ID>4</Sequence_File_ID><Sequence_File_ID>5</Sequence_File_ID></Sequence_unit></Physical_dir_struct>" +
				"<Layer_break><break_before_File_ID>5</break_before_File_ID></Layer_break><FS_OutputFilename><IMAGE>" + Out("disc.img") + "</IMAGE>" +
				"<MDC_IMAGE>" + Out("disc.md5") + "</MDC_IMAGE><File_addr_map>" + Out("file_addr.map") + "</File_addr_map><PIC_info_mux>" + Out("pic.dat") + "</PIC_info_mux>" +
				"<FS_Intermediatefile_dir>" + m_dir + "/work</FS_Intermediatefile_dir></FS_OutputFilename></FSDescriptor>");
		}

		/// <summary>
		/// Returns a CFSComp that is initialized and holds its parameters, ready for DB_Allocation
		/// or CreateImage. allocate sets Execute_Allocate, which decides whether allocation also
		/// writes the file-system intermediates, as JobA and JobB show.
		/// </summary>
		private CFSComp Start(bool allocate)
		{
			FSParameter p = new FSParameter();
			p.FsXmlPath = Path.Combine(m_dir, "fs.xml");
			p.Execute_Allocate = allocate;
			p.clip = new[] { Clip("00001"), Clip("00002") };
			p.DBParam.IndexTableFile = Path.Combine(m_dir, "db", "IndexTable.xml");
			p.DBParam.MovieObjectFile = Path.Combine(m_dir, "db", "MovieObject.xml");
			p.DBParam.MoviePlayListFile = Path.Combine(m_dir, "db", "MoviePlayList.xml");
			p.DBParam.CLIPDescriptorFile = Path.Combine(m_dir, "db", "CLIPDescriptor.xml");
			p.DBParam.DB_output_dir = Path.Combine(m_dir, "out");
			// Errors from the first callback are logged to m_errors; the second callback always
			// returns 0.
			CFSComp fs = new CFSComp((code, msg) => m_errors.Add(code + " " + msg), (code, msg) => 0);
			Assert.True(fs.Initialize());
			Assert.True(fs.SetParameter(p));
			return fs;
		}

		private static DbInformation_SeenFromClip Clip(string name)
		{
			DbInformation_SeenFromClip clip = new DbInformation_SeenFromClip();
			clip.ClipFileName = name;
			return clip;
		}

		/// <summary>
		/// Polls until the job ends; returns the final code and the last status.
		/// </summary>
		private static ProgressRetCode Wait(CFSComp fs, out StatusInfo info)
		{
			// 600 polls 50 ms apart give a job about 30 seconds before TimeoutException.
			for (int i = 0; i < 600; i++)
			{
				ProgressRetCode ret = fs.GetProgress(out info);
				if (ret != ProgressRetCode.PROGRESS_RET_EXECUTING)
					return ret;
				Thread.Sleep(50);
			}
			throw new TimeoutException();
		}

		/// <summary>
		/// started is the job call's return value; asserting it first makes a rejected command fail
		/// at once.
		/// </summary>
		private static ProgressRetCode Run(CFSComp fs, bool started)
		{
			Assert.True(started);
			StatusInfo info;
			return Wait(fs, out info);
		}

		private static void Complete(CFSComp fs, bool started)
		{
			// GetLastError is passed as the assertion message so that a failed job reports its
			// error.
			Assert.True(Run(fs, started) == ProgressRetCode.PROGRESS_RET_COMPLETE, fs.GetLastError());
		}

		[Fact]
		public void JobA_BuildsTheDatabaseOnlyAndFailsOnAMissingInput()
		{
			// With Execute_Allocate false, the allocation job completes without writing
			// udf_image.xml.
			CFSComp fs = Start(false);
			// A second Initialize on the same instance returns false.
			Assert.False(fs.Initialize());
			Complete(fs, fs.DB_Allocation());
			Assert.False(File.Exists(Path.Combine(m_dir, "work", "udf_image.xml")));

			// With one database input gone, the next allocation fails. The last error is the bare
			// status text, while the logged message names the missing file.
			File.Delete(Path.Combine(m_dir, "db", "MoviePlayList.xml"));
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Run(fs, fs.DB_Allocation()));
			Assert.Equal("STATUS_FS_ALLOCATION_ERROR", fs.GetLastError());
			Assert.Contains(m_errors, e => e.Contains("MoviePlayList.xml"));
			Assert.True(fs.Termination(5000));
		}

		[Fact]
		public void JobB_AllocatesAndWritesTheIntermediateFiles()
		{
			CFSComp fs = Start(true);
			StatusInfo info;
			Assert.True(fs.DB_Allocation());
			Assert.Equal(ProgressRetCode.PROGRESS_RET_COMPLETE, Wait(fs, out info));
			// A completed allocation leaves Percent at -1 in the last status.
			Assert.Equal(-1, info.Percent);
			Assert.Null(fs.GetLastError());
			fs.Termination(5000);

			udf_image udf = new udf_image();
			udf.ReadXml(Path.Combine(m_dir, "work", "udf_image.xml"));
			// The physical order in udf_image.xml follows the sequence units: file 2, then 4 and
			// 5.
			Assert.Equal(new uint[] { 2, 4, 5 }, Array.ConvertAll(udf.physical_dir_struct[0].GetfileRows(), r => r.file_id));
			Assert.Equal(Src("00001.m2ts"), udf.file[1].file_path);
			Assert.Equal(Out("disc.img"), udf.output[0].Filename_Image);
			// Both binary intermediates begin with the ten ASCII bytes 3.0.0.0006, the version the
			// error test shows CFSComp requires of FSDescriptor.xsd.
			foreach (string bin in new[] { "udf_image.bin", "extent.bin" })
				Assert.Equal("3.0.0.0006", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(m_dir, "work", bin)), 0, 10));
		}

		[Fact]
		public void JobC_CreatesTheImageInTheSameSessionAfterPauseAndResume()
		{
			CFSComp fs = Start(true);
			Complete(fs, fs.DB_Allocation());
			// Two allocations in one session both complete. Each 300 ms sleep lets the worker go
			// back to waiting for a command before the next call, as the Cancel test's note says.
			Thread.Sleep(300);
			Complete(fs, fs.DB_Allocation());
			Thread.Sleep(300);
			// Pausing before CreateImage holds the job: it still reports executing and no image
			// exists until Resume.
			Assert.True(fs.Pause());
			Assert.True(fs.CreateImage());
			StatusInfo info;
			Thread.Sleep(100);
			Assert.Equal(ProgressRetCode.PROGRESS_RET_EXECUTING, fs.GetProgress(out info));
			Assert.False(File.Exists(Out("disc.img")));
			Assert.True(fs.Resume());
			// true stands for the CreateImage call already accepted above.
			Complete(fs, true);
			AssertImageMatchesAddressMap();
			Thread.Sleep(300);
			// A second CreateImage in the same session rewrites the image, which must still match
			// the map.
			Complete(fs, fs.CreateImage());
			fs.Termination(5000);
			AssertImageMatchesAddressMap();
		}

		[Fact]
		public void JobC_ReloadsTheIntermediateFilesInANewSession()
		{
			// Terminating after allocation and starting a new CFSComp shows that CreateImage can
			// load the intermediates an earlier session left in work.
			CFSComp fs = Start(true);
			Complete(fs, fs.DB_Allocation());
			fs.Termination(5000);

			fs = Start(true);
			Complete(fs, fs.CreateImage());
			fs.Termination(5000);
			AssertImageMatchesAddressMap();
		}

		/// <summary>
		/// Each address-map unit points at the sectors of the image that hold the file's bytes,
		/// and the layer-info file counts the sectors of each layer.
		/// </summary>
		private void AssertImageMatchesAddressMap()
		{
			// Sectors are 2048 bytes throughout.
			byte[] image = File.ReadAllBytes(Out("disc.img"));
			BinaryReader map = new BinaryReader(new MemoryStream(File.ReadAllBytes(Out("file_addr.map"))));
			// Reads n bytes as a big-endian unsigned number from whatever reader map holds at call
			// time, so reassigning map later redirects it to pic.dat.
			Func<int, uint> read = n => { byte[] b = map.ReadBytes(n); uint v = 0; foreach (byte x in b) v = (v << 8) | x; return v; };
			// The map starts with a two-byte file count, 3 here.
			Assert.Equal(3u, read(2));
			uint breakLsn = 0;
			for (int f = 0; f < 3; f++)
			{
				// For each file the map holds a two-byte name length and the ASCII path inside the
				// image, which keys m_sources. Then come two two-byte fields, both 1, and
				// four-byte first and last sector numbers.
				string name = Encoding.ASCII.GetString(map.ReadBytes((int)read(2)));
				byte[] data = m_sources[name];
				Assert.Equal(1u, read(2));
				Assert.Equal(1u, read(2));
				uint start = read(4), end = read(4);
				// The span covers ceil(length / 2048) sectors. For example, 00001.m2ts has 5000
				// bytes, so (5000 + 2047) / 2048 = 3 sectors and end = start + 2.
				Assert.Equal((uint)((data.Length + 2047) / 2048), end - start + 1);
				byte[] inImage = new byte[data.Length];
				// Only the file's own length is compared, so the padding in its last sector is not
				// checked.
				Array.Copy(image, start * 2048, inImage, 0, data.Length);
				Assert.Equal(data, inImage);
				// The first sector of 00002.m2ts is where the layer break falls.
				if (name.EndsWith("00002.m2ts"))
					breakLsn = start;
			}

			byte[] pic = File.ReadAllBytes(Out("pic.dat"));
			BinaryReader picReader = new BinaryReader(new MemoryStream(pic));
			map = picReader;
			// 29 bytes: a one-byte layer count of 2, then for each layer two one-byte and three
			// four-byte fields (1 + 2 × 14).
			Assert.Equal(29, pic.Length);
			Assert.Equal(2u, read(1));
			uint[] layer0 = { read(1), read(1), read(4), read(4), read(4) };
			uint[] layer1 = { read(1), read(1), read(4), read(4), read(4) };
			// For layer 1 the third field equals last − first + 1 sectors. For layer 0 it is
			// breakLsn + 1, while its range ends at breakLsn − 1.
			Assert.Equal(new uint[] { 0, 0, breakLsn + 1, 0, breakLsn - 1 }, layer0);
			Assert.Equal(new uint[] { 1, 0, (uint)image.Length / 2048 - breakLsn, breakLsn, (uint)image.Length / 2048 - 1 }, layer1);
		}

		[Fact]
		public void Errors_EndTheJobWithTheMessageTheCodeSets()
		{
			// A new session without job B finds no intermediate file.
			CFSComp fs = Start(true);
			// With no earlier allocation in this fresh folder, CreateImage fails to open
			// udf_image.xml. The last error is the code, a colon and a message naming that file.
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Run(fs, fs.CreateImage()));
			Assert.StartsWith("GENERAL__XML_UNABLE_TO_OPEN: ", fs.GetLastError());
			Assert.Contains("udf_image.xml", fs.GetLastError());
			fs.Termination(5000);

			// A source file missing at allocation ends the job with FS_XML_NOT_FOUND naming the
			// file.
			File.Delete(Src("00002.m2ts"));
			fs = Start(true);
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Run(fs, fs.DB_Allocation()));
			Assert.StartsWith("FS_XML_NOT_FOUND: ", fs.GetLastError());
			Assert.Contains("00002.m2ts", fs.GetLastError());
			fs.Termination(5000);

			// A descriptor that turns invalid within a session also ends CreateImage with its error.
			Source(@"\BDMV\STREAM\00002.m2ts", "00002.m2ts", 3000);
			fs = Start(true);
			Complete(fs, fs.DB_Allocation());
			string xsd = Path.Combine(m_dir, "FSDescriptor.xsd");
			// The XSD copy differs only in its version string, and the descriptor is rewritten to
			// reference it. Both later jobs in the open session fail the version check, so each
			// one reads the descriptor again.
			File.WriteAllText(xsd, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(CFSComp).Assembly.Location), "FSDescriptor.xsd")).Replace("3.0.0.0006", "3.0.0.0005"));
			WriteDescriptor(xsd);
			Thread.Sleep(300);
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Run(fs, fs.DB_Allocation()));
			Assert.Equal("FS_XSD_VERSION_INVALID: The version of FSDescriptor.xsd is not 3.0.0.0006.", fs.GetLastError());
			Thread.Sleep(300);
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Run(fs, fs.CreateImage()));
			Assert.Equal("FS_XSD_VERSION_INVALID: The version of FSDescriptor.xsd is not 3.0.0.0006.", fs.GetLastError());
			fs.Termination(5000);
		}

		[Fact]
		public void Cancel_EndsARunningJobWithTheAbortStatus()
		{
			CFSComp fs = Start(true);
			Complete(fs, fs.DB_Allocation());
			// Paused, the worker cannot finish the job before Cancel reaches it. The pause comes
			// after the worker has gone back to wait for the next command.
			Thread.Sleep(300);
			Assert.True(fs.Pause());
			Assert.True(fs.CreateImage());
			StatusInfo info;
			Assert.Equal(ProgressRetCode.PROGRESS_RET_EXECUTING, fs.GetProgress(out info));
			// Cancel turns the held job into an error whose last error is STATUS_ABORT;
			// Termination still succeeds afterwards.
			Assert.True(fs.Cancel());
			Assert.Equal(ProgressRetCode.PROGRESS_RET_ERROR, Wait(fs, out info));
			Assert.Equal("STATUS_ABORT", fs.GetLastError());
			Assert.True(fs.Termination(5000));
		}

		[Fact]
		public void DescriptorRead_FillsTheVolumeModel()
		{
			CFSComp fs = Start(true);
			Complete(fs, fs.DB_Allocation());
			// Private fields are read by reflection to reach the CVolumeManager that allocation
			// filled; m_volMan is found as a public field.
			object proc = typeof(CFSComp).GetField("m_pProcClass", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fs);
			object param = proc.GetType().GetField("m_param", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(proc);
			CVolumeManager vm = (CVolumeManager)param.GetType().GetField("m_volMan").GetValue(param);
			fs.Termination(5000);

			// Children are indexed in descriptor order: BDMV is child 0 of the root, and STREAM is
			// child 1 of BDMV, after index.bdmv.
			CAllocationDirectory bdmv = (CAllocationDirectory)vm.GetLogicalRootDirectory().GetDirectoryOrFile(0);
			CAllocationDirectory stream = (CAllocationDirectory)bdmv.GetDirectoryOrFile(1);
			Assert.Equal(new object[] { "BDMV", 1u, 2 }, new object[] { bdmv.FileName, bdmv.FileId, bdmv.NumOfFilesAndDirectories });
			Assert.Equal(@"\BDMV\STREAM", stream.PathInImage);
			CAllocationFile clip = vm.SearchFile(5);
			// SearchFile by ID returns the same object the directory tree holds.
			Assert.Same(stream.GetDirectoryOrFile(1), clip);
			Assert.Equal(new object[] { Src("00002.m2ts"), true, @"\BDMV\STREAM\00002.m2ts" }, new object[] { clip.FilePath, clip.IsStreamFile, vm.GetLogicalFilePath(clip) });
			// There is one physical group per sequence unit, holding 1 and 2 files.
			Assert.Equal(new[] { 1, 2 }, vm.PhysicalGroupList.ConvertAll(g => g.NumOfFiles));
			// The layer break is recorded as present, before file ID 5.
			Assert.Equal(new object[] { "TEST", "0123456789ABCDEF", "*A", true, 5u }, new object[] { vm.VolumeID, vm.VolumeSetID, vm.ApplicationID, vm.LayerBreakSpec, vm.LayerBreakFileID });
		}
	}
}
