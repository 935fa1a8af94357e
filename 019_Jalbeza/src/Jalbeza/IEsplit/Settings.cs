/*
 * A thin subclass of the add-in's shared-memory base that names a memory page and optionally sets
 * its size or value slots; each constructor just forwards to the base.
 */
namespace Jalbeza.IEsplit {
    using ObroVik.IE;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Settings : ADXIESharedMemory {
        public Settings(string pageName) : base(pageName) {
        }

        public Settings(string pageName, uint sizeInBytes) : base(pageName, sizeInBytes) {
        }

        public Settings(string pageName, uint maxValueSizeInBytes, uint valueCount) : base(pageName, maxValueSizeInBytes, valueCount) {
        }
    }
}
