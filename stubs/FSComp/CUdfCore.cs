// Stand-in for udf_core.CUdfCore, the UDF image writer (no package serves it). It reads
// udf_image.xml (with udf_image.xsd) and udf_image.bin beside it, and writes each image file
// named in <output> by copying every file's bytes to its allocated sectors (LBN x 2048): the
// whole volume into Filename_Image, or the sectors before and after the layer break into
// Filename_Image0 and Filename_Image1. A digest file gets the MD5 of its image as hex text.
// It writes no UDF descriptors.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using FSCommon;
using MuxBase;
using MuxBase.FS;
using MuxCommon;

namespace udf_core
{
	public class CUdfCore : IDisposable
	{
		private ErrorDelegate m_pED;
		private DataSet m_udf;
		private List<object[]> m_pieces = new List<object[]>();	// source path, offset, LBN, length

		public CUdfCore(ErrorDelegate pED, WarningDelegate pWD)
		{
			m_pED = pED;
		}

		public bool Init(string udfImageXml, string udfImageXsd)
		{
			try
			{
				m_udf = new DataSet();
				m_udf.ReadXmlSchema(udfImageXsd);
				m_udf.ReadXml(udfImageXml);
				Dictionary<uint, string> paths = new Dictionary<uint, string>();
				foreach (DataRow row in m_udf.Tables["file"].Rows)
					paths[(uint)row["file_id"]] = (string)row["file_path"];

				string bin = Path.Combine(Path.GetDirectoryName(udfImageXml), Path.GetFileNameWithoutExtension(udfImageXml) + ".bin");
				using (BinaryReader reader = new BinaryReader(File.OpenRead(bin)))
				{
					reader.BaseStream.Seek(16, SeekOrigin.Begin);
					while (reader.BaseStream.Position < reader.BaseStream.Length)
					{
						uint fileId = CIMFBase.CVT_ENDIAN32(reader.ReadUInt32());
						reader.BaseStream.Seek(12 * CIMFBase.CVT_ENDIAN32(reader.ReadUInt32()), SeekOrigin.Current);
						uint count = CIMFBase.CVT_ENDIAN32(reader.ReadUInt32());
						for (uint i = 0; i < count; i++)
						{
							uint lbn = CIMFBase.CVT_ENDIAN32(reader.ReadUInt32());
							uint size = CIMFBase.CVT_ENDIAN32(reader.ReadUInt32());
							ulong offset = CIMFBase.CVT_ENDIAN64(reader.ReadUInt64());
							reader.ReadUInt32();
							string path;
							if (size > 0 && paths.TryGetValue(fileId, out path) && path.Length > 0)
								m_pieces.Add(new object[] { path, offset, lbn, size });
						}
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Report(e.Message);
			}
			return false;
		}

		/// <summary>
		/// Writes the images; bSkipDigest leaves out the digest files.
		/// </summary>
		public bool Create(CNotice notice, bool bSkipDigest)
		{
			try
			{
				DataRow output = m_udf.Tables["output"].Rows[0];
				uint total = (uint)m_udf.Tables["volume"].Rows[0]["sectors"];
				uint layerBreak = (uint)m_udf.Tables["layer_break_point"].Rows[0]["LBN"];
				List<object[]> images = new List<object[]>();	// image, digest, first sector, end sector
				if (Name(output, "Filename_Image").Length > 0)
					images.Add(new object[] { Name(output, "Filename_Image"), Name(output, "Filename_Image_digest"), 0u, total });
				if (Name(output, "Filename_Image0").Length > 0)
					images.Add(new object[] { Name(output, "Filename_Image0"), Name(output, "Filename_Image0_digest"), 0u, (layerBreak > 0) ? layerBreak : total });
				if (Name(output, "Filename_Image1").Length > 0)
					images.Add(new object[] { Name(output, "Filename_Image1"), Name(output, "Filename_Image1_digest"), layerBreak, total });

				foreach (object[] image in images)
				{
					if (!WriteImage(notice, (string)image[0], (uint)image[2], (uint)image[3]) ||
						(!bSkipDigest && ((string)image[1]).Length > 0 && !WriteDigest(notice, (string)image[0], (string)image[1])))
					{
						notice.EndNotice(EndCode.END_ABORTED);
						return true;
					}
				}
				return true;
			}
			catch (Exception e)
			{
				Report(e.Message);
			}
			return false;
		}

		private static string Name(DataRow row, string column)
		{
			return row.IsNull(column) ? "" : ((string)row[column]).Trim();
		}

		/// <summary>
		/// The MD5 of the image as hex text; false when aborted.
		/// </summary>
		private static bool WriteDigest(CNotice notice, string imagePath, string digestPath)
		{
			byte[] buffer = new byte[1024 * 1024];
			using (MD5 md5 = MD5.Create())
			using (FileStream fs = File.OpenRead(imagePath))
			{
				for (int read; (read = fs.Read(buffer, 0, buffer.Length)) > 0; )
				{
					if (notice.IsAborted())
						return false;
					md5.TransformBlock(buffer, 0, read, null, 0);
				}
				md5.TransformFinalBlock(buffer, 0, 0);
				File.WriteAllText(digestPath, BitConverter.ToString(md5.Hash).Replace("-", "") + Environment.NewLine);
			}
			return true;
		}

		/// <summary>
		/// Sectors [first, end) of the volume into one image; false when aborted.
		/// </summary>
		private bool WriteImage(CNotice notice, string imagePath, uint first, uint end)
		{
			byte[] buffer = new byte[1024 * 1024];
			uint done = 0;
			using (FileStream image = new FileStream(imagePath, FileMode.Create, FileAccess.Write))
			{
				image.SetLength((long)(end - first) * Define.LB_SECTOR_SIZE);
				foreach (object[] piece in m_pieces)
				{
					uint lbn = (uint)piece[2];
					uint size = (uint)piece[3];
					if (lbn < first || lbn >= end)
						continue;
					using (FileStream source = File.OpenRead((string)piece[0]))
					{
						source.Seek((long)(ulong)piece[1], SeekOrigin.Begin);
						image.Seek((long)(lbn - first) * Define.LB_SECTOR_SIZE, SeekOrigin.Begin);
						for (uint copied = 0; copied < size; )
						{
							if (notice.IsAborted())
								return false;
							int read = source.Read(buffer, 0, (int)Math.Min((uint)buffer.Length, size - copied));
							if (read <= 0)
								throw new IOException(string.Format("{0} is shorter than its allocation.", piece[0]));
							image.Write(buffer, 0, read);
							copied += (uint)read;
							notice.ProgressNoticeFile(0, done + copied / Define.LB_SECTOR_SIZE, end - first, imagePath);
						}
					}
					done += (size + Define.LB_SECTOR_SIZE - 1) / Define.LB_SECTOR_SIZE;
				}
			}
			if (notice.IsAborted())
				return false;
			notice.ProgressNoticeFile(0, end - first, end - first, imagePath);
			return true;
		}

		private void Report(string message)
		{
			if (m_pED != null)
				m_pED(MuxStatusCode.STATUS_UDF_IMAGE_ERROR, message);
		}

		public void Dispose()
		{
			m_pieces.Clear();
			m_udf = null;
		}
	}
}
