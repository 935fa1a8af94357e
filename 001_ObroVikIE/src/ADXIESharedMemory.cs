using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace ObroVik.IE
{
	/// <summary>
	/// Values shared by name between the browser processes of one user. The memory is a mapped file of
	/// that name in the user's temporary folder, so every process that opens the name maps the same
	/// bytes. It holds valueCount slots of maxValueSizeInBytes each; a slot keeps its value serialized
	/// behind a length, and a length of 0 means the value is not set. A named mutex serializes the
	/// readers and writers.
	/// </summary>
	public class ADXIESharedMemory : IDisposable
	{
		private const uint DefaultValueCount = 64;
		private const uint DefaultValueSize = 1024;
		private const int LengthSize = sizeof(int);

		private readonly uint maxValueSize;
		private readonly uint valueCount;
		private MemoryMappedFile file;
		private MemoryMappedViewAccessor view;
		private Mutex mutex;

		public ADXIESharedMemory(string pageName)
			: this(pageName, DefaultValueSize, DefaultValueCount)
		{
		}

		public ADXIESharedMemory(string pageName, uint sizeInBytes)
			: this(pageName, sizeInBytes / DefaultValueCount, DefaultValueCount)
		{
		}

		public ADXIESharedMemory(string pageName, uint maxValueSizeInBytes, uint valueCount)
		{
			this.maxValueSize = maxValueSizeInBytes;
			this.valueCount = valueCount;
			long capacity = (long)(maxValueSizeInBytes + LengthSize) * valueCount;
			string path = Path.Combine(Path.GetTempPath(), "ADXIESharedMemory." + pageName);
			FileStream stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
			if (stream.Length < capacity)
				stream.SetLength(capacity);
			this.file = MemoryMappedFile.CreateFromFile(stream, null, capacity, MemoryMappedFileAccess.ReadWrite, HandleInheritability.None, false);
			this.view = this.file.CreateViewAccessor(0, capacity);
			this.mutex = new Mutex(false, "ADXIESharedMemory.Mutex." + pageName);
		}

		/// <summary>
		/// Gets or sets the value in a slot; null when the slot was never set. Setting null clears it.
		/// A value must be serializable and fit in maxValueSizeInBytes.
		/// </summary>
		public object this[int index]
		{
			get
			{
				long offset = this.SlotOffset(index);
				this.mutex.WaitOne();
				try
				{
					int length = this.view.ReadInt32(offset);
					if (length == 0)
						return null;
					byte[] data = new byte[length];
					this.view.ReadArray(offset + LengthSize, data, 0, length);
					using (MemoryStream stream = new MemoryStream(data))
						return new BinaryFormatter().Deserialize(stream);
				}
				finally
				{
					this.mutex.ReleaseMutex();
				}
			}
			set
			{
				long offset = this.SlotOffset(index);
				byte[] data = new byte[0];
				if (value != null)
				{
					using (MemoryStream stream = new MemoryStream())
					{
						new BinaryFormatter().Serialize(stream, value);
						data = stream.ToArray();
					}
					if (data.Length > this.maxValueSize)
						throw new ArgumentException("The value takes " + data.Length + " bytes; a value of this shared memory may take " + this.maxValueSize + ".");
				}
				this.mutex.WaitOne();
				try
				{
					this.view.WriteArray(offset + LengthSize, data, 0, data.Length);
					this.view.Write(offset, data.Length);
				}
				finally
				{
					this.mutex.ReleaseMutex();
				}
			}
		}

		private long SlotOffset(int index)
		{
			if (index < 0 || index >= this.valueCount)
				throw new IndexOutOfRangeException();
			return (long)index * (this.maxValueSize + LengthSize);
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && this.file != null)
			{
				this.view.Dispose();
				this.file.Dispose();
				this.mutex.Close();
				this.view = null;
				this.file = null;
				this.mutex = null;
			}
		}
	}
}
