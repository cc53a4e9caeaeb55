// Stand-ins for the outside tool contract, CAM data repository and logger.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace IXVANOR.Mapping.Tool.DataContracts.Models
{
	public class Tool
	{
		public int Id { get; set; }
	}
}

namespace IXVANOR.CamData.Repository.Contracts
{
	public interface ICamDataRepository
	{
		Task<Stream> ExtractBitmapFromPackage(int toolId);
	}

	public class CamDataRepository : ICamDataRepository
	{
		private readonly string _folder;

		public CamDataRepository(string folder)
		{
			_folder = folder;
		}

		public Task<Stream> ExtractBitmapFromPackage(int toolId)
		{
			var path = $"{_folder}/{toolId}.zip";
			var bitmap = new MemoryStream();
			if (File.Exists(path))
			{
				using (var archive = ZipFile.OpenRead(path))
				{
					archive.Entries.FirstOrDefault(e => e.Name.EndsWith(".bmp"))?.Open().CopyTo(bitmap);
				}
			}
			bitmap.Position = 0;
			return Task.FromResult(bitmap.Length > 0 ? bitmap : Stream.Null);
		}
	}
}

namespace IXVANOR.External.Logger
{
	public static class Logger
	{
		public const string Source = "DrawingModule";

		public static void Error(string message)
		{
			Console.Error.WriteLine(message);
		}
	}

	public class ActivityScope : IDisposable
	{
		public ActivityScope(string source, string name)
		{
		}

		public void Dispose()
		{
		}
	}
}
